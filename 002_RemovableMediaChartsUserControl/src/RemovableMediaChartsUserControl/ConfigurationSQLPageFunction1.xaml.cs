/*
 * On OK, copies the page's connection and authentication inputs into the shared settings object
 * and returns it through the base class's delegate.
 */
using System.Windows;
using System.Windows.Navigation;
using System.Security.Principal;
using System.Security;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// Interaction logic for ConfigurationSQLPageFunction1.xaml
    /// </summary>
    public partial class ConfigurationSQLPageFunction1 : ConfigurationPageFunctionBaseClass<SettingsDataSource>
    {
        // Constructor
        public ConfigurationSQLPageFunction1()
        {
            // Creates the named fields that ButtonOkClick reads.
            InitializeComponent();
        }

        // Event is raised when the OK button is clicked
        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            _m_SettingsDataSource.ConnectionValue1 = ConnectionValue1.Text;
            _m_SettingsDataSource.ConnectionValue2 = ConnectionValue2.Text;
            _m_SettingsDataSource.AuthenticationValue1 = AuthenticationValue1.Text;
            // This value goes through GetSecureString instead of being read as Text.
            _m_SettingsDataSource.AuthenticationValue2 = GetSecureString(AuthenticationValue2);
            ReturnEventArgs<SettingsDataSource> result = new ReturnEventArgs<SettingsDataSource>(m_SettingsDataSource);
            // This runs after every field is copied, so the receiver sees the complete settings.
            m_PageFunctionReturnDelegate(this, result);
        }
    }
}
