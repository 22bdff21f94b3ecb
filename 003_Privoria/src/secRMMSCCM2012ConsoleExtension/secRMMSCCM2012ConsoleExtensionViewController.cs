/*
 * Controller for the policy list view: EndInit reads the site connection details into static
 * fields and creates the user control that becomes the view's content. The static fields let the
 * node right-click handlers, the charts controller and the dashboard launcher reach the connection
 * and the current control without an instance. m_secRMMWQL is created from the first controller's
 * connection manager that finds it null, and later EndInit calls keep it; the site values and the
 * control reference are overwritten on every EndInit.
 */
using System.Windows;

using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.AdminConsole.Views.Common;

using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using Microsoft.ConfigurationManagement.ManagementProvider.Editor;

namespace secRMMSCCM2012ConsoleExtension
{
    public class secRMMSCCM2012ConsoleExtensionViewController : OverviewControllerBase
    {
        #region My static members

        // Accessed globally by right-click functions
        public static secRMMPropertiesSCCMDataSource.SCCMTechnology g_SCCMTechnology;
        private static secRMMSCCMWQL _m_secRMMWQL;
        public static secRMMSCCMWQL m_secRMMWQL
        {
            get { return _m_secRMMWQL; }
            set { _m_secRMMWQL = value; }
        }
        
        /// <summary>
        /// Site code, server name and site name read in EndInit; they stay null until a list view
        /// has been initialized, and RightClickDashboard passes them to the dashboard program.
        /// </summary>
        public static string m_stringConnectedSiteCode;
        public static string m_stringServerName;
        public static string m_stringSiteName;
        public static object m_Context;
        public static ScopeNode m_ScopeNode;
        /// <summary>
        /// Most recently created list control; node actions check it for null before use.
        /// </summary>
        public static secRMMSCCM2012ConsoleExtensionUserControl m_secRMMSCCM2012ConsoleExtensionUserControl;
        #endregion
        #region Constructors
        public secRMMSCCM2012ConsoleExtensionViewController()
            : base()
        {
        }

        #endregion

        public override void EndInit()
        {
            base.EndInit();

            // Shared with the charts controller, so whichever view initializes first creates the
            // WQL object.
            if (m_secRMMWQL == null)
            {
                m_secRMMWQL = new secRMMSCCMWQL((WqlConnectionManager)ConnectionManager);
            }
            m_stringConnectedSiteCode = ConnectionManager.NamedValueDictionary["ConnectedSiteCode"].ToString();
            m_stringServerName = ConnectionManager.NamedValueDictionary["ServerName"].ToString();
            m_stringSiteName = ConnectionManager.NamedValueDictionary["SiteName"].ToString();

            m_Context = Context;
            m_ScopeNode = ScopeNode;

            // A new control is created on each EndInit and replaces the static reference, so node
            // actions target the view opened last.
            m_secRMMSCCM2012ConsoleExtensionUserControl = new secRMMSCCM2012ConsoleExtensionUserControl();
            Content = m_secRMMSCCM2012ConsoleExtensionUserControl;
        }

        /// <summary>
        /// Shows one message box for each manifest resource name in this assembly.
        /// </summary>
        public void DumpResourceNames()
        {
            foreach (string resource in this.GetType().Assembly.GetManifestResourceNames())
            {
                MessageBox.Show(resource);
            }
        }
    }
}
