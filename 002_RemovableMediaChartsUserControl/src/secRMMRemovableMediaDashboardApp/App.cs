using System;
using System.Windows;
using draroTec;
using RemovableMediaChartsUserControl;

namespace secRMMRemovableMediaDashboard
{
    /// <summary>
    /// The dashboard's start. The console's RightClickDashboard passes
    /// "SCCMWQL:" "site code" "server" "site name": the charts then read that site server over WQL.
    /// Without them the view model takes the active data source of the settings.
    /// </summary>
    public class App : Application
    {
        private const string m_stringArgumentSCCMWQL = "SCCMWQL:";

        [STAThread]
        public static void Main(string[] stringArrayArguments_in)
        {
            // The application exists first, so the windows and the view model share its dispatcher.
            App l_App = new App();
            // A window that the layout save creates and never shows must not keep the dashboard open.
            l_App.ShutdownMode = ShutdownMode.OnMainWindowClose;

            Window l_Window = new Window();
            l_Window.Title = RemovableMediaViewModel.m_stringTitleBase;
            l_Window.Width = 1200;
            l_Window.Height = 800;
            RemovableMediaChartsUserControlShell l_RemovableMediaChartsUserControlShell = new RemovableMediaChartsUserControlShell();
            l_RemovableMediaChartsUserControlShell.DataContext = RemovableMediaViewModel.Instance;
            l_Window.Content = l_RemovableMediaChartsUserControlShell;

            RemovableMediaDataProviderInterface l_RemovableMediaDataProviderInterface = null;
            if (stringArrayArguments_in.Length == 4 && stringArrayArguments_in[0] == m_stringArgumentSCCMWQL)
            {
                SettingsDataSource l_SettingsDataSource = new SettingsDataSource();
                l_SettingsDataSource.DataSourceName = "SCCM WQL";
                l_SettingsDataSource.DataSourceType = enumDataSourceType.WQL.ToString();
                l_SettingsDataSource.ConnectionValue1 = stringArrayArguments_in[2];
                l_SettingsDataSource.ConnectionValue2 = stringArrayArguments_in[1];
                l_SettingsDataSource.AdditionalValue1 = stringArrayArguments_in[3];
                l_RemovableMediaDataProviderInterface = RemovableMediaDataProviderLoader.GetRemovableMediaDataProvider(l_Window, l_SettingsDataSource);
            }

            RemovableMediaViewModel.Instance.Initialize(l_RemovableMediaDataProviderInterface, l_Window);

            l_App.Run(l_Window);
        }
    }
}
