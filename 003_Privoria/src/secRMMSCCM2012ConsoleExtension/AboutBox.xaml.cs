using System.Reflection;
using System.Windows;

namespace secRMMSCCM2012ConsoleExtension
{
    /// <summary>
    /// Shows the extension's name and version; the charts node passes a null owner. OK closes it.
    /// </summary>
    public partial class AboutBox : Window
    {
        public AboutBox(Window Window_in)
        {
            InitializeComponent();
            Owner = Window_in;
            AssemblyName AssemblyNameExtension = Assembly.GetExecutingAssembly().GetName();
            textBlockProduct.Text = "secRMM SCCM Console Extension";
            textBlockVersion.Text = "Version " + AssemblyNameExtension.Version;
        }
    }
}
