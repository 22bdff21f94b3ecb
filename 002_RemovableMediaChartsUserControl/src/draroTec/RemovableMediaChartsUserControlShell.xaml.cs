using System.Windows.Controls;

namespace draroTec
{
    /// <summary>
    /// Hosts the dashboard of RemovableMediaChartsUI, in the dashboard window and in the console's
    /// charts node; its DataContext is RemovableMediaViewModel.Instance.
    /// </summary>
    public partial class RemovableMediaChartsUserControlShell : UserControl
    {
        public RemovableMediaChartsUserControlShell()
        {
            InitializeComponent();
        }
    }
}
