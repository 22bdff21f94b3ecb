#region usings
using System;
using System.Windows.Forms;
using CryptographyDll;
#endregion usings

namespace Privoria.ManagementConsole.SecRMM
{
    /// <summary>
    /// Base of every property dialog: holds the data source, tells which host the dialog runs in
    /// and wraps the stored-password encryption.
    /// </summary>
    public class SecRMMFormBaseClass : Form
    {
        #region private / protected variables

        protected SecRMMPropertiesBaseDataSource m_SecRMMPropertiesBaseDataSource;
        // Set by SetLabelEditModeText from the data source's DataSource (SCCM, GPO, WMI).
        protected bool m_boolIsSCCMConsoleExtension = false;
        protected bool m_boolIsGPOEditor = false;
        protected bool m_boolIsMMC = false;

        #endregion

        #region public properties

        /// <summary>
        /// The secRMM installation directory, without a trailing backslash.
        /// </summary>
        public string secRMMInstallationDirectory
        {
            get
            {
                // The native Program Files, also from a 32-bit process on a 64-bit OS.
                string stringProgramFiles = Environment.GetEnvironmentVariable("ProgramW6432");
                if (String.IsNullOrEmpty(stringProgramFiles))
                {
                    stringProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
                return stringProgramFiles.TrimEnd('\\') + @"\secRMM";
            }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Sets the host flags from the data source and shows on the label where the edit goes
        /// and whether it is a Computer or a User setting.
        /// </summary>
        public void SetLabelEditModeText(Label labelEditMode_in)
        {
            string stringEditMode = "Editing ";

            m_boolIsSCCMConsoleExtension = false;
            m_boolIsGPOEditor = false;
            m_boolIsMMC = false;
            switch (m_SecRMMPropertiesBaseDataSource.DataSource)
            {
                case SecRMMPropertiesBaseDataSource.enumDataSource.SCCM:
                    m_boolIsSCCMConsoleExtension = true;
                    stringEditMode += "SCCM policy set";
                    break;
                case SecRMMPropertiesBaseDataSource.enumDataSource.GPO:
                    m_boolIsGPOEditor = true;
                    stringEditMode += "Group Policy Object";
                    break;
                case SecRMMPropertiesBaseDataSource.enumDataSource.WMI:
                    m_boolIsMMC = true;
                    stringEditMode += "computer (WMI)";
                    break;
                default:
                    stringEditMode += "unknown data source";
                    break;
            }
            stringEditMode += ", " + m_SecRMMPropertiesBaseDataSource.UserOrComputerSecuritySetting.ToString() + " setting";

            labelEditMode_in.Text = stringEditMode;
        }

        public string Encrypt(string stringToEncrypt_in)
        {
            using (CryptographyDllWrapper CryptographyDllWrapper_l = new CryptographyDllWrapper())
            {
                CryptographyDllWrapper_l.SetIsSCCMConsoleExtension(m_boolIsSCCMConsoleExtension);
                return CryptographyDllWrapper_l.Encrypt(stringToEncrypt_in);
            }
        }

        public string Decrypt(string stringToDecrypt_in)
        {
            using (CryptographyDllWrapper CryptographyDllWrapper_l = new CryptographyDllWrapper())
            {
                CryptographyDllWrapper_l.SetIsSCCMConsoleExtension(m_boolIsSCCMConsoleExtension);
                return CryptographyDllWrapper_l.Decrypt(stringToDecrypt_in);
            }
        }

        public bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        public bool Is32BitProcess()
        {
            return (IntPtr.Size == 4);
        }

        #endregion public methods
    }
}
