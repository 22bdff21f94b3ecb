using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// Interaction logic for ConfigurationWQLPageFunction1.xaml
    /// </summary>
    public partial class ConfigurationWQLPageFunction1 : ConfigurationPageFunctionBaseClass<SettingsDataSource>
    {
        public ConfigurationWQLPageFunction1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies the edited values into the shared settings object and returns it to the
        /// navigation window; the password is stored encrypted, or null when left empty.
        /// </summary>
        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            this._m_SettingsDataSource.ConnectionValue1 = ConnectionValue1.Text;
            this._m_SettingsDataSource.ConnectionValue2 = ConnectionValue2.Text;
            this._m_SettingsDataSource.AuthenticationValue1 = AuthenticationValue1.Text;
            this._m_SettingsDataSource.AuthenticationValue2 = GetSecureString(AuthenticationValue2);

            ReturnEventArgs<SettingsDataSource> ReturnEventArgsSettingsDataSource = new ReturnEventArgs<SettingsDataSource>(this.m_SettingsDataSource);
            this.m_PageFunctionReturnDelegate(this, ReturnEventArgsSettingsDataSource);
        }
    }
}
