/*
 * Controller for the charts view: the constructor takes the singleton RemovableMediaViewModel and
 * creates the chart shell control. EndInit makes sure the shared WQL object exists, then
 * LoadChartUserControl sets the shell as content, binds it to the view model and starts the view
 * model with a WQL data provider built on this console connection. Dispose stops all data
 * retrieval on the singleton before dropping this controller's reference to it.
 */
using System.Diagnostics;

using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using Microsoft.ConfigurationManagement.AdminConsole;
using Microsoft.ConfigurationManagement.AdminConsole.Schema;
using Microsoft.ConfigurationManagement.AdminConsole.Views.Common;
using Microsoft.ConfigurationManagement.ManagementProvider.Editor;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using Microsoft.ConfigurationManagement.ManagementProvider;

using draroTec;

namespace secRMMSCCM2012ConsoleExtension
{
    public class secRMMSCCM2012ConsoleExtensionViewControllerCharts : OverviewControllerBase
    {
        #region My members

        public RemovableMediaViewModel m_RemovableMediaViewModel;
        private RemovableMediaChartsUserControlShell m_RemovableMediaChartsUserControlShell;

        #endregion

        #region My functions

        public secRMMSCCM2012ConsoleExtensionViewControllerCharts()
            : base()
        {
            // Same instance the static right-click handlers in the charts view description forward
            // to.
            m_RemovableMediaViewModel = RemovableMediaViewModel.Instance;
            m_RemovableMediaChartsUserControlShell = new RemovableMediaChartsUserControlShell();
        }

        public override void EndInit()
        {
            base.EndInit();
            // The static field lives on the list view controller and is shared with it; only a
            // null value causes a new object here.
            if (secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL == null)
            {
                secRMMSCCM2012ConsoleExtensionViewController.m_secRMMWQL = new secRMMSCCMWQL((WqlConnectionManager)ConnectionManager);
            }
            LoadChartUserControl();
        }

        private void LoadChartUserControl()
        {
            Trace.WriteLine("secRMMSCCM2012ConsoleExtensionViewControllerCharts.LoadChartUserControl");

            Content = m_RemovableMediaChartsUserControlShell;

            // Bindings inside the shell resolve against the singleton view model.
            Content.DataContext = m_RemovableMediaViewModel;

            m_RemovableMediaViewModel.Initialize(new RemovableMediaDataProviderWQLSCCMInConsole((WqlConnectionManager)ConnectionManager), null);

            return;
        }

        protected override void Dispose(bool disposing)
        {
            // Retrieval is stopped on the shared singleton, because this controller only clears
            // its own reference and RemovableMediaViewModel.Instance still holds the object.
            m_RemovableMediaViewModel.StopAllDataRetrieval();

            m_RemovableMediaViewModel = null;

            base.Dispose(disposing);

            return;
        }

        #endregion //My functions
    }
}
