/*
 * Console view description for the charts node: it tells the console to host the Overview view
 * type, driven by secRMMSCCM2012ConsoleExtensionViewControllerCharts. The assembly resolve handler
 * is registered both when the view type is requested and in TryInitialize. The static right-click
 * handlers ignore their console arguments and forward to the shared
 * RemovableMediaViewModel.Instance, so they act on whichever charts view last initialized it.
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
using draroTec;

namespace secRMMSCCM2012ConsoleExtension
{
    public class secRMMSCCM2012ConsoleExtensionViewCharts : IConsoleView2
    {

        /// <summary>
        /// The console creates this controller type for the view.
        /// </summary>
        public Type TypeOfViewController
        {
            get
            {
                return typeof(secRMMSCCM2012ConsoleExtensionViewControllerCharts);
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

        public bool TryConfigure(ref XmlElement persistedConfigurationData)
        {
            // No persisted configuration data is read or applied.
            return false;
        }

        public bool TryInitialize(ScopeNode scopeNode, AssemblyDescription resourceAssembly, ViewAssemblyDescription viewAssemblyDescription)
        {
            secRMMAssemblyHelper.AddResolveEventHandler();
            return true;
        }

        #region right-click static functions

        /// <summary>
        /// Passes null to the view model's refresh handler, since no UI element raised the click.
        /// </summary>
        public static void RightClickRefresh(object sender, ScopeNode scopeNode, ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Status status)
        {
            RemovableMediaViewModel.Instance.ButtonRefresh_Click(null);
        }

        public static void RightClickSettings(object sender, ScopeNode scopeNode, ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Status status)
        {
            // Same null forwarding to the view model's settings handler.
            RemovableMediaViewModel.Instance.ButtonSettings_Click(null);
        }

        public static void RightClickAboutSCCMSecRMMConsoleExtension(object sender, ScopeNode scopeNode, ActionDescription action, IResultObject resultObject, PropertyDataUpdated dataUpdatedDelegate, Status status)
        {
            //WPF Version
            AboutBox _AboutSCCMSecRMMConsoleExtension = new AboutBox(null);
            _AboutSCCMSecRMMConsoleExtension.ShowDialog();
        }

        #endregion //right-click static functions

    }
}
