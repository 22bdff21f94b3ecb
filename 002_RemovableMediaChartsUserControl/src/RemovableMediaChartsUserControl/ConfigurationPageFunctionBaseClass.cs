/*
 * Base page function for the configuration pages. It holds the settings object and the return
 * callback that ConfigurationNavigationWindow assigns after loading. It turns a cancel into a null
 * return and encrypts password box content for storage.
 */
using Privoria.ManagementConsole.SecRMM;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// The type parameter is named SettingsDataSource, so inside this class that name is the
    /// generic argument, not the concrete settings class.
    /// </summary>
    public class ConfigurationPageFunctionBaseClass<SettingsDataSource> : PageFunction<SettingsDataSource>
    {
        protected SettingsDataSource _m_SettingsDataSource;

        public SettingsDataSource  m_SettingsDataSource
        {
            get { return _m_SettingsDataSource; }
            set { _m_SettingsDataSource = value; }
        }

        /// <summary>
        /// Assigned by the navigation window on load; both OK and Cancel call it, so it must be set
        /// before either button is used.
        /// </summary>
        public PageFunctionReturnDelegate m_PageFunctionReturnDelegate;

        public ConfigurationPageFunctionBaseClass()
        {
        }

        /// <summary>
        /// Returns no result, so the navigation window closes as cancelled.
        /// </summary>
        protected void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            m_PageFunctionReturnDelegate(this, null);
        }

        protected string GetSecureString(PasswordBox PasswordBox_in)
        {
            SecureString SecureStringPassword = PasswordBox_in.SecurePassword;
            // The password is turned into a plain string so it can be encrypted; an empty box
            // skips encryption and returns null.
            string stringUnsecured = new System.Net.NetworkCredential(string.Empty, SecureStringPassword).Password;

            string stringEncrypted = null;
            if (!string.IsNullOrEmpty(stringUnsecured))
            {
                SecRMMFormBaseClass SecRMMFormBaseClassEncrypt = new SecRMMFormBaseClass();
                stringEncrypted = SecRMMFormBaseClassEncrypt.Encrypt(stringUnsecured);
            }

            return stringEncrypted;
        }
    }
}
