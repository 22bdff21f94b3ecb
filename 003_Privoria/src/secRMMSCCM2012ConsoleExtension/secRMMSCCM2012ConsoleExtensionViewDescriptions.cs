/*
 * Console view description for the policy list node: it maps the node to
 * secRMMSCCM2012ConsoleExtensionViewController hosted in the Overview view type and registers the
 * assembly resolve handler in each of its three hooks. Its static node actions reach the list
 * control through the static field on that controller and, where the control is still null, either
 * do nothing or fall back to a standalone path. RightClickDashboard starts a separate dashboard
 * program and hands it the site connection values that the controller's EndInit stored.
 */
using System;

using System.Xml;

using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.AdminConsole.Schema;

using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;

using Microsoft.ConfigurationManagement.ManagementProvider;

using Microsoft.ConfigurationManagement.ManagementProvider.Editor;
using static secRMMSCCM2012ConsoleExtension.secRMMPropertiesSCCMDataSource;
using System.IO;
using System.Diagnostics;

namespace secRMMSCCM2012ConsoleExtension
{
    public class secRMMSCCM2012ConsoleExtensionViewDescriptions: IConsoleView2
    {
        #region IConsoleView Members

        public Type TypeOfViewController
        {
            get
            {
                return typeof(secRMMSCCM2012ConsoleExtensionViewController); 
            }
        }

        public Type TypeOfView
        {
            get
            {
                //since ActionResultContextManager.ConnectionControl is a Microsoft.EnterpriseManagement.UI.WpfViews.Overview
                secRMMAssemblyHelper.AddResolveEventHandler();
                return typeof(Microsoft.EnterpriseManagement.UI.WpfViews.Overview);
            }
        }

        /// <summary>
        /// Registers the resolve handler even though no configuration is applied.
        /// </summary>
        public bool TryConfigure(ref XmlElement persistedConfigurationData)
        {
            secRMMAssemblyHelper.AddResolveEventHandler();
            return false;
        }

        public bool TryInitialize(ScopeNode scopeNode, AssemblyDescription resourceAssembly, ViewAssemblyDescription viewAssemblyDescription)
        {
            secRMMAssemblyHelper.AddResolveEventHandler();
            return true;
        }

        #endregion

        #region right-click static functions

        /// <summary>
        /// Always opens the editor for a new Computer policy set, never a User one.
        /// </summary>
        public static void RightClickRemovableMediaNodeCreateNewPolicy(object sender, ScopeNode scopeNode, ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Status status)
        {
            // Does nothing if the policy list view has not been opened yet, since the static control
            // is still null then.
            secRMMSCCM2012ConsoleExtensionViewController.m_secRMMSCCM2012ConsoleExtensionUserControl?.MenuItemNewComputerPolicy_Click(null,null);
        }

        public static void RightClickViewStatusMessagesInExcel(object sender, ScopeNode scopeNode, ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Status status)
        {
            // Opens the workbook directly when the list view has never been opened, so this action
            // works from the node menu alone; a new control would need the site connection that
            // only an opened view sets up.
            secRMMSCCM2012ConsoleExtensionUserControl _secRMMSCCM2012ConsoleExtensionUserControl = null;
            if (secRMMSCCM2012ConsoleExtensionViewController.m_secRMMSCCM2012ConsoleExtensionUserControl != null)
            {
                _secRMMSCCM2012ConsoleExtensionUserControl = secRMMSCCM2012ConsoleExtensionViewController.m_secRMMSCCM2012ConsoleExtensionUserControl;
            }
            else
            {
                ExcelAddIn.CallSecRMMExcelAddIn();
            }
            // Example: with a control, the workbook opens through its handler here; without one,
            // the add-in was already called above and this line does nothing, since the local
            // variable stays null.
            _secRMMSCCM2012ConsoleExtensionUserControl?.MenuItemViewStatusMessagesInExcel_Click(null, null);
        }

        public static void RightClickDashboard(object sender, ScopeNode scopeNode, ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Status status)
        {
            // The program is looked up beside the extension's own directory, and its existence is
            // checked before any start attempt.
            string stringAssemblyFile = secRMMAssemblyHelper.GetSecRMMSCCMConsoleExtensionDirectory();
            stringAssemblyFile = stringAssemblyFile + @"\secRMMRemovableMediaDashboard.exe";
            if(File.Exists(stringAssemblyFile))
            {
                try
                {
                    // These statics are null until a list view has run EndInit; the
                    // null-coalescing below turns them into empty strings.
                    string stringConnectedSiteCode = secRMMSCCM2012ConsoleExtensionViewController.m_stringConnectedSiteCode;
                    string stringServerName = secRMMSCCM2012ConsoleExtensionViewController.m_stringServerName;
                    string stringSiteName = secRMMSCCM2012ConsoleExtensionViewController.m_stringSiteName;

                    // Example: site code P01, server cm01 and site name "Main Site" give
                    // "SCCMWQL:" "P01" "cm01" "Main Site"; double quotes are stripped so a value
                    // cannot end its quoted argument early.
                    string stringArgs = string.Format("\"SCCMWQL:\" \"{0}\" \"{1}\" \"{2}\"",
                        (stringConnectedSiteCode ?? string.Empty).Replace("\"", string.Empty),
                        (stringServerName ?? string.Empty).Replace("\"", string.Empty),
                        (stringSiteName ?? string.Empty).Replace("\"", string.Empty));

                    // Any exception from starting the process is caught and shown with the program
                    // path.
                    Process.Start(stringAssemblyFile, stringArgs);
                }
                catch(Exception e)
                {
                    MessageBox.Show("Could not start Dashboard program: " + stringAssemblyFile + ": " + e.Message);
                }
            }
            else
            {
                MessageBox.Show("The Dashboard program " + stringAssemblyFile + " does not exist on this computer.");
            }
        }


        /// <summary>
        /// The sender is forwarded to the control's handler, which ignores it.
        /// </summary>
        public static void RightClickAboutSCCMSecRMMConsoleExtension(object sender, ScopeNode scopeNode, ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Status status)
        {
            // Before the policy list view has been opened there is no control to own the About
            // box, so it opens on its own.
            if (secRMMSCCM2012ConsoleExtensionViewController.m_secRMMSCCM2012ConsoleExtensionUserControl != null)
            {
                secRMMSCCM2012ConsoleExtensionViewController.m_secRMMSCCM2012ConsoleExtensionUserControl.MenuItemAboutSCCMSecRMMConsoleExtension_Click(sender,null);
            }
            else
            {
                new AboutBox(null).ShowDialog();
            }
        }
        
        public static void RightClickDeployment(object sender, ScopeNode scopeNode, ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Status status)
        {
            // Deploys the row picked in the policy list control; it does nothing if that control has
            // not been created yet.
            secRMMSCCM2012ConsoleExtensionViewController.m_secRMMSCCM2012ConsoleExtensionUserControl?.MenuItemDeploy_Click(sender, scopeNode, action, resultObject, dataUpdatedDelegate, status);
        }

        #endregion //right-click static functions

    }
}
