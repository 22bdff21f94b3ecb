/*
 * Builds and runs a dashboard of removable-media charts from the code-behind of a WPF resource
 * dictionary. When the chart grid loads, it reads the chart configuration from the shared
 * RemovableMediaViewModel singleton, sets how far back the data providers keep records, and
 * creates one chart for each displayed entry. Each chart is bound to view-model properties named
 * after it, and data retrieval then starts. The refresh and settings actions rebuild the grid by
 * calling that same Loaded handler again. Dropping a chart onto another cell reorders the grid's
 * children and saves the new layout. When the process name matches m_stringSCCMExeName, the header
 * row is collapsed, the buttons are hidden and their handlers are handed to the view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Xml;
using System.Windows.Media;
using System.Resources;
using De.TorstenMandelkow.MetroChart;
using RemovableMediaChartsUserControl;

namespace draroTec
{
    public partial class RemovableMediaChartsUI : ResourceDictionary
    {
        #region Variables

        /// <summary>
        /// The shared view-model singleton. It holds the chart configuration, the series
        /// collections and the active data provider that every method here reads and writes.
        /// </summary>
        RemovableMediaViewModel m_RemovableMediaViewModel = RemovableMediaViewModel.Instance;

        /// <summary>
        /// Cached on the first GridContainingCharts_Loaded call. Reload, the drop handlers and
        /// CreateChartBase all depend on it being set by then.
        /// </summary>
        Grid m_GridContainingCharts;

        /// <summary>
        /// XAML for a series template: a chart series whose caption binds to DisplayName, with
        /// Category as the display member, Number as the value member and Items as the items
        /// source. CreateChartBase parses it into a fresh DataTemplate for each chart.
        /// </summary>
        string m_stringDataTemplateChartXAML = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x = \"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:d = \"http://schemas.microsoft.com/expression/blend/2008\" xmlns:mc = \"http://schemas.openxmlformats.org/markup-compatibility/2006\" xmlns:system = \"clr-namespace:System;assembly=mscorlib\" xmlns:chart = \"clr-namespace:De.TorstenMandelkow.MetroChart;assembly=De.TorstenMandelkow.MetroChart\" xmlns:diag = \"clr-namespace:System.Diagnostics;assembly=WindowsBase\" xmlns:local = \"clr-namespace:draroTec\" ><chart:ChartSeries Caption = \"{Binding Path=DisplayName}\" DisplayMember = \"Category\" ValueMember = \"Number\" ItemsSource = \"{Binding Path=Items}\" /></DataTemplate>";

        /// <summary>
        /// Stays null until Header1_Loaded runs. The header-text methods check for null, so they do
        /// nothing before that point.
        /// </summary>
        TextBlock m_TextBlockHeader1;

        /// <summary>
        /// Static, so it is shared by every instance and set again by each constructor.
        /// ShowSettingsWindowStatic receives it as an argument rather than reading it.
        /// </summary>
        public static bool m_boolIsSCCM;
        string m_stringProcessName;
        private const string m_stringSCCMExeName = "Microsoft.ConfigurationManagement";
        private const string m_stringTextBlockHeader1Text = "Removable Media Dashboard";

        /// <summary>
        /// Saved by GridContainingCharts_Drop so that ExecuteDrop can read the source row, column
        /// and dragged control from the same drag data.
        /// </summary>
        DragEventArgs m_DragEventArgsOntoGrid;
        /// <summary>
        /// Updated on every DragOver event, relative to the grid. GetDropToRowColumn reads the last
        /// value when the drop happens.
        /// </summary>
        Point m_PointWhenDraggingOnGrid;

        #endregion Variables

        #region Constructor

        public RemovableMediaChartsUI()
        {
            // Loads the XAML part of this partial resource dictionary. The Loaded handlers below
            // are wired from that XAML.
            InitializeComponent();

            m_stringProcessName = Process.GetCurrentProcess().ProcessName;
            // Compares the running process name against the constant, ignoring case. For example,
            // a process named "microsoft.configurationmanagement" also switches on the
            // m_boolIsSCCM mode.
            m_boolIsSCCM = string.Equals(m_stringProcessName, m_stringSCCMExeName, StringComparison.InvariantCultureIgnoreCase);
        }
        #endregion Constructor

        #region Event Handlers

        private void MainGrid_RemovableMediaChartsUI_DataTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_boolIsSCCM)
            {
                Grid Grid_in = sender as Grid;

                // In m_boolIsSCCM mode, sets the first row of the main grid to zero pixels high,
                // so nothing in that row takes up space.
                Grid_in.RowDefinitions.ElementAt(0).Height = new GridLength(0, GridUnitType.Pixel);
            }
        }

        private void Header1_Loaded(object sender, RoutedEventArgs e)
        {
            // Keeps the header TextBlock so the connection status can be written into it later.
            m_TextBlockHeader1 = sender as TextBlock;
        }

        private void ButtonRefresh_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_boolIsSCCM)
            {
                // In m_boolIsSCCM mode the button is hidden but still keeps its layout space,
                // because Visibility.Hidden does not collapse it.
                HideControlIfSCCM(sender);

                // Hands the refresh handler to the view model as a delegate, so the host can
                // trigger the same Reload path without the hidden button.
                RemovableMediaViewModel.Instance.m_ButtonRefresh_Click_InRemovableMediaChartsUI_ForSCCM = new RemovableMediaViewModel.ButtonRefresh_Click_InRemovableMediaChartsUI_ForSCCM(ButtonRefresh_Click);
                return;
            }

            Button ButtonRefresh_intm = sender as Button;
            if (ButtonRefresh_intm != null)
            {
                // Outside m_boolIsSCCM mode, the button's own Click event drives the refresh.
                ButtonRefresh_intm.Click += ButtonRefresh_Click;
            }
        }

        private void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            Refresh(sender);
        }

        private void Refresh(object sender)
        {
            // The sender is not used. Every refresh goes through the same Reload, which rebuilds
            // all charts.
            Reload();
        }

        private void ButtonSettings_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_boolIsSCCM)
            {
                HideControlIfSCCM(sender);

                // Gives the settings handler to the view model in the same way as the refresh
                // handler. When it is invoked this way the event args may be null, which
                // ShowSettingsWindow allows for.
                RemovableMediaViewModel.Instance.m_ButtonSettings_Click_InRemovableMediaChartsUI_ForSCCM = new RemovableMediaViewModel.ButtonSettings_Click_InRemovableMediaChartsUI_ForSCCM(this.ButtonSettings_Click);
                return;
            }

            Button ButtonSettings_intm = sender as Button;
            if (ButtonSettings_intm != null)
            {
                ButtonSettings_intm.Click += ButtonSettings_Click;
            }
        }
        private void HideControlIfSCCM(object sender)
        {
            Button Control_intm = sender as Button;
            // Expects a Button. The callers pass only the sender of a button's Loaded event.
            Control_intm.Visibility = Visibility.Hidden;
        }

        private void ButtonSettings_Click(object sender, RoutedEventArgs e)
        {
            ShowSettingsWindow(sender, e);
        }

        private void ShowSettingsWindow(object sender, RoutedEventArgs e)
        {
            bool? boolOK;

            // Always opens the settings window without forcing the data-source tab. The third
            // argument is only passed on to the data-provider loader when the source changes.
            boolOK = RemovableMediaChartsUI.ShowSettingsWindowStatic(m_boolIsSCCM, false, (DependencyObject)sender);

            // Update the charts with new settings.
            if (boolOK == true)
            {
                // The static call has already switched the data source if needed. Reload then
                // rebuilds the charts so they use the new settings.
                Reload();
            }
            // Handled is set whether or not settings changed, so the click does not bubble to
            // parent controls; the console's Settings action comes without event args.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the settings window and switches the data source when the applied settings require it.
        /// </summary>
        /// <param name="boolIsSCCM_in"></param>
        /// <param name="boolShowDataSourceTab_in"></param>
        /// <param name="DependencyObject_in"></param>
        /// <returns>OK to settings</returns>
        public static bool? ShowSettingsWindowStatic(bool boolIsSCCM_in, bool boolShowDataSourceTab_in, DependencyObject DependencyObject_in)
        {
            SettingsWindow SettingsWindow_intm;
            bool? boolOK;

            // The window is modal. ShowDialog returns true only when the user confirms, and false
            // or null when the window is cancelled or closed.
            SettingsWindow_intm = new SettingsWindow(boolIsSCCM_in, boolShowDataSourceTab_in);
            boolOK = SettingsWindow_intm.ShowDialog();

            // If the settings dialog window was OK'd, but not cancelled or destroyed
            if (boolOK == true)
            {
                // Update the charts with the correct data source for settings that were just applied.
                if (!boolIsSCCM_in)
                {
                    // If settings were applied to cause the data source to change, we will update things to use the new data source.
                    if (SettingsWindow_intm.ShouldReloadDataSource())
                    {
                        // The view model is reloaded before the provider is swapped. The new
                        // provider comes from the loader, using the data source that was active
                        // after the settings were applied. In m_boolIsSCCM mode this branch is
                        // skipped, so the provider stays the same.
                        RemovableMediaViewModel.Instance.Reload();
                        RemovableMediaViewModel.Instance.m_RemovableMediaDataProviderInstance = RemovableMediaDataProviderLoader.GetRemovableMediaDataProvider(DependencyObject_in, SettingsWindow_intm.m_SettingsDataSourceActiveAfter);
                    }
                }
            }

            // Closed on every path, whether the user confirmed or not, before the dialog result is
            // returned.
            SettingsWindow_intm.Close();
            return boolOK;
        }

        private void Reload()
        {
            // Reloads the view model first, then runs the grid's Loaded handler by hand with the
            // cached grid and null args, so every chart is built again from fresh configuration.
            RemovableMediaViewModel.Instance.Reload();
            GridContainingCharts_Loaded(m_GridContainingCharts, null);
        }

        /// <summary>
        /// Loaded event to GridContainingCharts.
        /// </summary>
        private void GridContainingCharts_Loaded(object sender, RoutedEventArgs e)
        {
            // Initialize the Grid as an empty Grid.
            if (m_GridContainingCharts == null)
            {
                // The first real Loaded event supplies the grid. Later calls from Reload pass the
                // cached grid, so the sender is ignored once it is set.
                m_GridContainingCharts = sender as Grid;
            }

            if (m_GridContainingCharts != null)
            {
                if (m_GridContainingCharts.Children.Count != 0)
                {
                    // Removes all existing charts first, so a rebuild never leaves duplicates in a
                    // cell.
                    m_GridContainingCharts.Children.Clear();
                }

                if (m_RemovableMediaViewModel.Configuration != null)
                {
                    // Clears the old configuration before GetChartsConfigurationData fills it
                    // again, so entries are not added twice.
                    m_RemovableMediaViewModel.Configuration.Clear();
                }

                m_RemovableMediaViewModel.GetChartsConfigurationData();

                if (m_RemovableMediaViewModel.Configuration != null)
                {
                    // Runs before any retrieval starts, so the providers already know the oldest
                    // record to keep when the charts begin to fetch data.
                    SetLimitOfDataForDataProvider();

                    foreach (ConfigurationData ConfigurationDataAtLoop_intm in m_RemovableMediaViewModel.Configuration)
                    {
                        if (ConfigurationDataAtLoop_intm.boolDisplay == true)
                        {
                            ChartBase ChartBase_intm = null;

                            // The chart type is matched as an exact string. An entry with any
                            // other type produces no chart and starts no retrieval.
                            switch (ConfigurationDataAtLoop_intm.ChartType)
                            {
                                case "ClusteredColumnChart":
                                    ChartBase_intm = CreateClusteredColumnChart(ConfigurationDataAtLoop_intm);
                                    break;
                                case "ClusteredBarChart":
                                    ChartBase_intm = CreateClusteredBarChart(ConfigurationDataAtLoop_intm);
                                    break;
                                case "PieChart":
                                    ChartBase_intm = CreateEventsPieChart(ConfigurationDataAtLoop_intm);
                                    break;
                            }

                            if (ChartBase_intm != null)
                            {
                                // Each chart can report a drag-and-drop reorder back to this class
                                // through the delegate.
                                ChartBase_intm.m_OnDropForGridDelegate = new OnDropForGridDelegate(GridContainingCharts_OnDrop);
                                // Retrieval is started only after CreateChartBase has set up the
                                // chart's bindings, so incoming data reaches bound properties.
                                m_RemovableMediaViewModel.StartDataRetrieval(ChartBase_intm, ConfigurationDataAtLoop_intm, m_boolIsSCCM);
                            }
                        }
                    }
                }

                // size the grid
                SizeGridContainingCharts();

                // Not awaited. The async status update runs on its own, and this handler returns
                // straight away.
                SetTextBlockHeader1ConnectResult();
            }
        }

        /// <summary>
        /// Find the longest data interval from all charts and set that value in available 
        /// data providers to reduce memory consumption.
        /// </summary>
        private void SetLimitOfDataForDataProvider()
        {
            // Holds the longest window, in milliseconds, across all displayed charts. It stays 0
            // if no chart is displayed or every amount is 0.
            double doubleDataIntervalToStoreMilliseconds = 0;

            foreach (ConfigurationData ConfigurationDataAtLoop_intm in m_RemovableMediaViewModel.Configuration)
            {
                if (ConfigurationDataAtLoop_intm.boolDisplay == true)
                {
                    // The amount is first taken as milliseconds. A unit string not listed below
                    // leaves it unconverted.
                    double doubleInterval_intm = ConfigurationDataAtLoop_intm.intDataAmountValue;
                    if (ConfigurationDataAtLoop_intm.DataAmountUnitOfMeasure == "Minutes")
                    {
                        // For example, 30 Minutes becomes 30 * 60 * 1000 = 1,800,000 ms.
                        doubleInterval_intm = doubleInterval_intm * 60 * 1000;
                    }
                    else if (ConfigurationDataAtLoop_intm.DataAmountUnitOfMeasure == "Hours")
                    {
                        // For example, 2 Hours becomes 2 * 3,600,000 = 7,200,000 ms.
                        doubleInterval_intm = doubleInterval_intm * 60 * 60 * 1000;
                    }
                    else if (ConfigurationDataAtLoop_intm.DataAmountUnitOfMeasure == "Days")
                    {
                        doubleInterval_intm = doubleInterval_intm * 24 * 60 * 60 * 1000;
                    }
                    else if (ConfigurationDataAtLoop_intm.DataAmountUnitOfMeasure == "Weeks")
                    {
                        // For example, 1 Week becomes 7 * 86,400,000 = 604,800,000 ms.
                        doubleInterval_intm = doubleInterval_intm * 7 * 24 * 60 * 60 * 1000;
                    }
                    else if (ConfigurationDataAtLoop_intm.DataAmountUnitOfMeasure == "Months")
                    {
                        // A month is counted as 28 days, so 3 Months becomes 3 * 28 * 86,400,000 =
                        // 7,257,600,000 ms.
                        doubleInterval_intm = doubleInterval_intm * 28 * 24 * 60 * 60 * 1000;
                    }

                    if (doubleInterval_intm > doubleDataIntervalToStoreMilliseconds)
                    {
                        doubleDataIntervalToStoreMilliseconds = doubleInterval_intm;
                    }
                }
            }

            // When the longest window is 0, the provider's static cutoff is left as it was.
            if (doubleDataIntervalToStoreMilliseconds != 0)
            {
                DateTime DateTimeNowUtc_intm = DateTime.Now;
                DateTimeNowUtc_intm = DateTimeNowUtc_intm.ToUniversalTime();
                // Sets a static value shared by all providers: the current UTC time minus the
                // longest window. For example, with 7 Days the cutoff is one week before now.
                RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained = DateTimeNowUtc_intm.AddMilliseconds(-doubleDataIntervalToStoreMilliseconds);
            }
        }

        /// <summary>
        /// Search through m_GridContainingCharts and adjust row and column heights to size the grid appropriately.
        /// </summary>
        private void SizeGridContainingCharts()
        {
            // Builds a rows-by-columns table of the size of each chart, with one cell for each
            // grid cell. Cells with no chart stay 0.
            double[,] doubleArrayWidths_intm = new double[m_GridContainingCharts.RowDefinitions.Count, m_GridContainingCharts.ColumnDefinitions.Count];
            double[,] doubleArrayHeights_intm = new double[m_GridContainingCharts.RowDefinitions.Count, m_GridContainingCharts.ColumnDefinitions.Count];

            for (int intRow_intm = 0; intRow_intm < m_GridContainingCharts.RowDefinitions.Count; intRow_intm++)
            {
                for (int intColumn_intm = 0; intColumn_intm < m_GridContainingCharts.ColumnDefinitions.Count; intColumn_intm++)
                {
                    FrameworkElement FrameworkElement_intm = null;
                    try
                    {
                        // First throws InvalidOperationException when no child sits at this row
                        // and column. The catch below leaves the element null, so the cell stays
                        // 0.
                        FrameworkElement_intm = m_GridContainingCharts.Children.Cast<FrameworkElement>().First(chart => Grid.GetRow(chart) == intRow_intm && Grid.GetColumn(chart) == intColumn_intm);
                    }
                    catch (System.InvalidOperationException)
                    {
                    }

                    if (FrameworkElement_intm != null)
                    {
                        doubleArrayWidths_intm[intRow_intm, intColumn_intm] = FrameworkElement_intm.Width;
                        doubleArrayHeights_intm[intRow_intm, intColumn_intm] = FrameworkElement_intm.Height;
                    }
                }
            }

            var actualWidth = m_GridContainingCharts.ActualWidth;
            var actualHeight = m_GridContainingCharts.ActualHeight;
        }

        private void SetTextBlockHeader1Connecting(string stringDataSourceName_in)
        {
            if (m_TextBlockHeader1 != null)
            {
                m_TextBlockHeader1.Foreground = Brushes.Black;
                // For example, a source named "Local" shows "Removable Media Dashboard :
                // connecting to Local...".
                m_TextBlockHeader1.Text = m_stringTextBlockHeader1Text + " : connecting to " + stringDataSourceName_in + "...";
            }
        }

        /// <summary>
        /// Called from GridContainingCharts_Loaded to await the asynchronous task.
        /// </summary>
        private async void SetTextBlockHeader1ConnectResult()
        {
            // This async void wrapper lets GridContainingCharts_Loaded start the status update
            // without waiting for it.
            await SetTextBlockHeader1ConnectResultTask();
        }

        /// <summary>
        /// Asynchronous timer task to wait for the initial connect to an available data source to be completed.
        /// </summary>
        private async Task SetTextBlockHeader1ConnectResultTask()
        {
            // Does nothing when there is no provider yet or the header has not loaded, so the
            // header keeps its current text.
            if (m_RemovableMediaViewModel.m_RemovableMediaDataProviderInstance != null && m_TextBlockHeader1 != null)
            {
                var RemovableMediaDataProviderBaseClass_intm = m_RemovableMediaViewModel.m_RemovableMediaDataProviderInstance as RemovableMediaDataProviderBaseClass;
                string stringDataSourceName_intm = null;
                if (RemovableMediaDataProviderBaseClass_intm.m_SettingsDataSource != null)
                {
                    stringDataSourceName_intm = RemovableMediaDataProviderBaseClass_intm.m_SettingsDataSource.DataSourceName;
                }
                else
                {
                    // When the provider has no settings data source, a fixed name is shown in the
                    // "connecting" text instead.
                    stringDataSourceName_intm = "SCCM WQL";
                }

                SetTextBlockHeader1Connecting(stringDataSourceName_intm);

                // Waits with an infinite timeout (-1) until the provider signals its
                // ManualResetEvent. The wait runs on a pool thread and is awaited, so the UI thread
                // stays free and shows the header text set just above meanwhile.
                int intReturnValue_intm = await Task.Run(() => WaitHandle.WaitAny(new ManualResetEvent[] { RemovableMediaDataProviderBaseClass_intm.m_ManualResetEvent }, Timeout.Infinite));

                // Read only after the provider's event has been signalled, so the flag reflects
                // the result of the connection attempt. Because the method awaited, execution is
                // back on the UI thread here and the TextBlock can be changed.
                if (RemovableMediaDataProviderBaseClass_intm.m_boolConnected)
                {
                    m_TextBlockHeader1.Foreground = Brushes.Black;
                    m_TextBlockHeader1.Text = m_stringTextBlockHeader1Text;
                }
                else
                {
                    m_TextBlockHeader1.Foreground = Brushes.Red;
                    // A failed connection shows the header in red with a "Not connected." suffix.
                    m_TextBlockHeader1.Text = m_stringTextBlockHeader1Text + " : Not connected.";
                }
            }
        }
        /// <summary>
        /// Charts call this through m_OnDropForGridDelegate with a reorder table they have built.
        /// It only saves that layout and does not move any children itself.
        /// </summary>
        public void GridContainingCharts_OnDrop(DragEventArgs e, System.Windows.Controls.Control[,] ArrayControlReorder_in)
        {
            Trace.WriteLine("GridContainingCharts_OnDrop");
            if (e.Data != null)
            {
                if (m_GridContainingCharts != null)
                {
                    if (ArrayControlReorder_in != null)
                    {
                        // The settings window is created only to call SaveChartsFromDragAndDrop.
                        // It is not shown here.
                        SettingsWindow SettingsWindow_intm = new SettingsWindow(m_boolIsSCCM, false);
                        SettingsWindow_intm.SaveChartsFromDragAndDrop(m_GridContainingCharts, ArrayControlReorder_in);
                    }
                }
            }
        }

        private void GridContainingCharts_DragOver(object sender, DragEventArgs e)
        {
            Trace.WriteLine("GridContainingCharts_DragOver");
            e.Effects = DragDropEffects.None;
            if (e != null)
            {
                IInputElement DragUICopyTo_intm = sender as IInputElement;
                // Records the pointer position relative to the grid, so the drop cell can be
                // worked out when the drop happens.
                m_PointWhenDraggingOnGrid = e.GetPosition(DragUICopyTo_intm);

                if (e.Source != null)
                {
                    // A drag with a source element is accepted as copy or move. Any other drag
                    // keeps DragDropEffects.None.
                    e.Effects = DragDropEffects.Copy | DragDropEffects.Move;
                }
            }
        }
        private void GridContainingCharts_Drop(object sender, DragEventArgs e)
        {
            Trace.WriteLine("GridContainingCharts_Drop");
            UIElement SourceAsUIElement_intm = (UIElement)e.Source;

            if (e.Data != null)
            {
                if (e.Data.GetDataPresent("GridColumnFrom"))
                {
                    // Both the source row and the source column formats must be present. A drop
                    // without them is ignored.
                    if (e.Data.GetDataPresent("GridRowFrom"))
                    {
                        m_DragEventArgsOntoGrid = e;
                        int intRow_intm = 0;
                        int intColumn_intm = 0;
                        // The target cell comes from the last DragOver position, not from the Drop
                        // event's own position.
                        GetDropToRowColumn(out intRow_intm, out intColumn_intm);
                        ExecuteDrop(intRow_intm, intColumn_intm);
                    }
                }
            }
        }

        /// <summary>
        /// Assumes a layout of 2 rows by 3 columns over the grid's actual size. For example, in a
        /// 900×600 grid each row is 300 and each column is 300 wide. A point at (650, 320) gives
        /// row 1, column 2, and a point at (300, 100) gives row 0, column 0, because a point on a
        /// boundary goes to the left column.
        /// </summary>
        private void GetDropToRowColumn(out int Row_out, out int Column_out)
        {
            Row_out = 0;
            Column_out = 0;

            double doubleHeight_intm = m_GridContainingCharts.ActualHeight;
            double doubleHeightOneRow_intm = doubleHeight_intm / 2;

            double doubleWidth_intm = m_GridContainingCharts.ActualWidth;
            double doubleWidthOneColumn_intm = doubleWidth_intm / 3;

            double X = m_PointWhenDraggingOnGrid.X;
            double Y = m_PointWhenDraggingOnGrid.Y;

            // Rows are split at half the height. A point exactly on the line falls into row 1.
            if (Y >= doubleHeightOneRow_intm)
            {
                Row_out = 1;
            }
            if (X >= (doubleWidthOneColumn_intm * 2) && X <= doubleWidth_intm)
            {
                Column_out = 2;
            }
            else if (X <= doubleWidthOneColumn_intm)
            {
                Column_out = 0;
            }
            else
            {
                Column_out = 1;
            }
        }

        private void ExecuteDrop(int intRow_in, int intColumn_in)
        {
            // The dragged chart's source cell is read from the same data object that Drop checked.
            int intRowFrom_intm = (int)m_DragEventArgsOntoGrid.Data.GetData("GridRowFrom");
            int intColumnFrom_intm = (int)m_DragEventArgsOntoGrid.Data.GetData("GridColumnFrom");
            int intRowTo_intm = intRow_in;
            int intColumnTo_intm = intColumn_in;

            Trace.WriteLine(String.Format("ExecuteDrop, from: {0},{1}, to: {2},{3}", intRowFrom_intm, intColumnFrom_intm, intRowTo_intm, intColumnTo_intm));
            bool boolColumnSame_intm = (intColumnFrom_intm == intColumnTo_intm);
            bool boolRowSame_intm = (intRowFrom_intm == intRowTo_intm);
            // A drop onto the cell the chart came from changes nothing and saves nothing.
            if (!(boolColumnSame_intm && boolRowSame_intm))
            {
                Control Control_intm = m_DragEventArgsOntoGrid.Data.GetData("Object") as Control;

                Grid GridContainingCharts_intm = m_GridContainingCharts;

                // Lists the current chart controls in reading order, by row and then by column, so
                // the remaining charts keep their relative order after the move.
                List<Control> ControlList_intm = GridContainingCharts_intm.Children
                    .OfType<Control>()
                    .OrderBy(element => Grid.GetRow(element))
                    .ThenBy(element => Grid.GetColumn(element))
                    .ToList();

                Control[,] ArrayControlReorder_intm = new Control[GridContainingCharts_intm.RowDefinitions.Count, GridContainingCharts_intm.ColumnDefinitions.Count];
                // The dragged control is placed in the target cell first. The other controls then
                // fill the free cells around it.
                ArrayControlReorder_intm[intRowTo_intm, intColumnTo_intm] = Control_intm;

                // Removing the dragged control keeps it from being placed twice. For example, in a
                // 2×3 grid with A(0,0), B(0,1), C(0,2) and D(1,0), dragging C to (0,0) leaves A,
                // B, D, which fill (0,1), (0,2) and (1,0).
                ControlList_intm.Remove(Control_intm);
                int intControlCount_intm = 0;
                for (int intRowSweep_intm = 0; intRowSweep_intm < GridContainingCharts_intm.RowDefinitions.Count; intRowSweep_intm++)
                {
                    for (int intColumnSweep_intm = 0; intColumnSweep_intm < GridContainingCharts_intm.ColumnDefinitions.Count; intColumnSweep_intm++)
                    {
                        if (ArrayControlReorder_intm[intRowSweep_intm, intColumnSweep_intm] == null)
                        {
                            try
                            {
                                // When the list is used up, indexing past its end throws, and the
                                // catch leaves the remaining empty cells null.
                                ArrayControlReorder_intm[intRowSweep_intm, intColumnSweep_intm] = ControlList_intm[intControlCount_intm];
                                intControlCount_intm++;
                            }
                            catch (System.ArgumentOutOfRangeException)
                            {
                                break;
                            }
                        }
                    }
                }

                // All children are removed and then added again in table order with new row and
                // column values. Adding a chart back raises its Loaded event again, which runs
                // Chart_Loaded once more.
                GridContainingCharts_intm.Children.Clear();
                intControlCount_intm = 0;

                for (int intRowSweep_intm = 0; intRowSweep_intm < GridContainingCharts_intm.RowDefinitions.Count; intRowSweep_intm++)
                {
                    for (int intColumnSweep_intm = 0; intColumnSweep_intm < GridContainingCharts_intm.ColumnDefinitions.Count; intColumnSweep_intm++)
                    {
                        UIElement UIElementToReorder_intm = ArrayControlReorder_intm[intRowSweep_intm, intColumnSweep_intm];
                        if (UIElementToReorder_intm != null)
                        {
                            GridContainingCharts_intm.Children.Add(UIElementToReorder_intm);
                            Grid.SetRow(UIElementToReorder_intm, intRowSweep_intm);
                            Grid.SetColumn(UIElementToReorder_intm, intColumnSweep_intm);
                        }
                    }
                }

                if (m_GridContainingCharts != null)
                {
                    if (ArrayControlReorder_intm != null)
                    {
                        SettingsWindow SettingsWindow_intm = new SettingsWindow(m_boolIsSCCM, false);
                        // Saves the new arrangement through a settings window that is created but
                        // not shown here.
                        SettingsWindow_intm.SaveChartsFromDragAndDrop(m_GridContainingCharts, ArrayControlReorder_intm);
                    }
                }
            }
        }

        #endregion Event Handlers

        #region Lowlevel
        /// <summary>
        /// Create an instance of a Clustered Column chart.
        /// </summary>
        /// <returns></returns>
        private ChartBase CreateClusteredColumnChart(ConfigurationData ConfigurationData_in)
        {
            ClusteredColumnChart ClusteredColumnChart_intm = new ClusteredColumnChart();
            // CreateChartBase configures the chart and adds it to the grid. This method only picks
            // the concrete chart class.
            CreateChartBase(ClusteredColumnChart_intm, ConfigurationData_in);
            return ClusteredColumnChart_intm;
        }

        /// <summary>
        /// Create an instance of an Events pie chart.
        /// </summary>
        /// <returns></returns>
        private ChartBase CreateEventsPieChart(ConfigurationData ConfigurationData_in)
        {
            PieChart PieChart_intm = new PieChart();
            CreateChartBase(PieChart_intm, ConfigurationData_in);
            return PieChart_intm;
        }

        /// <summary>
        /// Create an instance of a Clustered Bar chart.
        /// </summary>
        /// <returns></returns>
        private ChartBase CreateClusteredBarChart(ConfigurationData ConfigurationData_in)
        {
            ClusteredBarChart ClusteredBarChart_intm = new ClusteredBarChart();
            CreateChartBase(ClusteredBarChart_intm, ConfigurationData_in);
            return ClusteredBarChart_intm;
        }

        /// <summary>
        /// Helper function to create chart instances.
        /// </summary>
        /// <param name="ChartBase_in"></param>
        /// <param name="ConfigurationData_in"></param>
        private void CreateChartBase(ChartBase ChartBase_in, ConfigurationData ConfigurationData_in)
        {
            // Name the chart.
            ChartBase_in.Name = ConfigurationData_in.ChartName;

            // Set the visual style to the ChartStyle resource of this resource dictionary.
            ChartBase_in.Style = (Style)this["ChartStyle"];

            // Set titles.  
            ChartBase_in.ChartTitle = ConfigurationData_in.ChartTitle;
            // For example, subtitle "Top 10" with 7 Days becomes "Top 10 / last 7 Days".
            ChartBase_in.ChartSubTitle = ConfigurationData_in.ChartSubtitle + " / last " + ConfigurationData_in.intDataAmountValue + " " + ConfigurationData_in.DataAmountUnitOfMeasure;

            if (ConfigurationData_in.RefreshUnitOfMeasure == "None")
            {
                // When the refresh unit is "None" the progress bar is hidden. EnumVisual applies
                // this value to the chart's ProgressBar and its text after loading.
                ChartBase_in.ChartProgressBarShow = Visibility.Hidden;
            }
            else
            {
                ChartBase_in.ChartProgressBarShow = Visibility.Visible;
            }

            // Set the palette depending on the instance of a pie chart or otherwise.
            if (!(ChartBase_in is PieChart))
            {
                // Looks up a palette resource named after the chart, for example
                // "CustomPaletteUsers". The ResourceDictionary indexer returns null for a missing
                // key, so charts without one keep the default palette.
                object objectPalette_intm = this["CustomPalette" + ConfigurationData_in.ChartName];
                if (objectPalette_intm != null)
                {
                    ChartBase_in.Palette = (ResourceDictionaryCollection)objectPalette_intm;
                }
            }

            #region Set Up Series Template
            // Setup the series.
            DataTemplate DataTemplate_intm = System.Windows.Markup.XamlReader.Load(System.Xml.XmlReader.Create(new StringReader(m_stringDataTemplateChartXAML))) as DataTemplate;

            // A new template is parsed for each chart from the XAML string field.
            ChartBase_in.SeriesTemplate = DataTemplate_intm;
            #endregion Set Up Series Template

            #region Set Up Binding to RemovableMediaViewModel.SelectedItem Templates
            // Setup the databinding source, mode and bind it to the chart.
            RemovableMediaViewModel RemovableMediaViewModel_intm = RemovableMediaViewModel.Instance;

            // Bind the main data source of the charts and update when either value changes.
            Binding SelectedItemBinding_intm = new Binding("SelectedItem");
            SelectedItemBinding_intm.Mode = BindingMode.TwoWay;
            SelectedItemBinding_intm.Source = RemovableMediaViewModel_intm;
            // The TwoWay binding keeps the view model's SelectedItem and every chart's selection
            // in step.
            ChartBase_in.SetBinding(ChartBase.SelectedItemProperty, SelectedItemBinding_intm);
            #endregion Set Up Binding to RemovableMediaViewModel.SelectedItem Templates

            #region Bind the chart's SeriesSource data templates

            ObservableCollection<SeriesData> SeriesDataSeriesBindingForThisSeriesCollection_intm = null;

            // This chain only checks that the chart name is one of the six known series. The
            // bindings below build their paths from the name itself, so each name needs view-model
            // properties that follow the same pattern.
            if (ConfigurationData_in.ChartName == "Events")
            {
                SeriesDataSeriesBindingForThisSeriesCollection_intm = RemovableMediaViewModel_intm.EventsSeries;
            }
            else if (ConfigurationData_in.ChartName == "Users")
            {
                SeriesDataSeriesBindingForThisSeriesCollection_intm = RemovableMediaViewModel_intm.UsersSeries;
            }
            else if (ConfigurationData_in.ChartName == "Computers")
            {
                SeriesDataSeriesBindingForThisSeriesCollection_intm = RemovableMediaViewModel_intm.ComputersSeries;
            }
            else if (ConfigurationData_in.ChartName == "Devices")
            {
                SeriesDataSeriesBindingForThisSeriesCollection_intm = RemovableMediaViewModel_intm.DevicesSeries;
            }
            else if (ConfigurationData_in.ChartName == "FailedWrites")
            {
                SeriesDataSeriesBindingForThisSeriesCollection_intm = RemovableMediaViewModel_intm.FailedWritesSeries;
            }
            else if (ConfigurationData_in.ChartName == "SuccessfulWrites")
            {
                SeriesDataSeriesBindingForThisSeriesCollection_intm = RemovableMediaViewModel_intm.SuccessfulWritesSeries;
            }
            else
            {
                // An unknown chart name only shows a message box. The chart then gets no bindings
                // and is not added to the grid.
                System.Windows.MessageBox.Show("Error: CreateChartBase: No binding to " + ConfigurationData_in.ChartName);
            }

            if (SeriesDataSeriesBindingForThisSeriesCollection_intm != null)
            {
                // For example, the chart "Users" binds to ChartProgressBarValueForRefreshUsers,
                // ChartMessageForRefreshUsers and UsersSeries on the view model.
                Binding ChartProgressBarValueForRefreshXBinding_intm = new Binding("ChartProgressBarValueForRefresh" + ConfigurationData_in.ChartName);
                ChartProgressBarValueForRefreshXBinding_intm.Mode = BindingMode.OneWay;
                ChartProgressBarValueForRefreshXBinding_intm.Source = RemovableMediaViewModel_intm;
                ChartProgressBarValueForRefreshXBinding_intm.NotifyOnSourceUpdated = true;
                ChartBase_in.SetBinding(ChartBase.ChartProgressBarValueForRefreshXProperty, ChartProgressBarValueForRefreshXBinding_intm);

                Binding ChartRefreshMessageBinding_intm = new Binding("ChartMessageForRefresh" + ConfigurationData_in.ChartName);
                ChartRefreshMessageBinding_intm.Mode = BindingMode.OneWay;
                ChartRefreshMessageBinding_intm.Source = RemovableMediaViewModel_intm;
                ChartRefreshMessageBinding_intm.NotifyOnSourceUpdated = true;
                ChartBase_in.SetBinding(ChartBase.ChartRefreshMessageProperty, ChartRefreshMessageBinding_intm);

                Binding SeriesSourceBinding_intm = new Binding(ConfigurationData_in.ChartName + "Series");
                SeriesSourceBinding_intm.Mode = BindingMode.OneWay;
                SeriesSourceBinding_intm.Source = RemovableMediaViewModel_intm;
                SeriesSourceBinding_intm.NotifyOnSourceUpdated = true;
                ChartBase_in.SetBinding(ChartBase.SeriesSourceProperty, SeriesSourceBinding_intm);
                // SeriesSource starts out null. Chart_Loaded assigns the matching series
                // collection once the chart is in the visual tree.
                ChartBase_in.SeriesSource = null;

                // Needs m_GridContainingCharts to be set. That holds because this runs only from
                // inside the non-null branch of GridContainingCharts_Loaded.
                ChartBase_in.DataContext = m_GridContainingCharts.DataContext;

                // Chart_Loaded finishes the set-up once the chart's template exists, which is
                // needed for EnumVisual to find the progress bar.
                ChartBase_in.Loaded += Chart_Loaded;

                Grid.SetRow(ChartBase_in, ConfigurationData_in.intRow);
                // Places the chart in the cell given by the configuration, so a saved
                // drag-and-drop layout comes back on the next rebuild.
                Grid.SetColumn(ChartBase_in, ConfigurationData_in.intColumn);

                m_GridContainingCharts.Children.Add(ChartBase_in);
            }
            #endregion Bind the chart's SeriesSource data templates
        }

        /// <summary>
        /// Loaded event of each chart.
        /// </summary>
        private void Chart_Loaded(object sender, RoutedEventArgs e)
        {
            RemovableMediaViewModel RemovableMediaViewModel_intm = RemovableMediaViewModel.Instance;
            // The chart's Name, set from ChartName in CreateChartBase, selects its data below.
            ChartBase ChartBase_intm = (ChartBase)sender;

            // Loaded can run more than once for the same chart, for example after ExecuteDrop adds
            // it again. Clearing first keeps the chart at a single series.
            ChartBase_intm.Series.Clear();
            ChartSeries ChartSeries_intm = new ChartSeries();
            ChartSeries_intm.Caption = "DisplayName";
            ChartSeries_intm.DisplayMember = "Category";
            ChartSeries_intm.ValueMember = "Number";
            ChartSeries_intm.ItemsSource = null;

            // This value replaces the caption set a few lines above, so the final caption is
            // "Events" whatever the chart's name.
            ChartSeries_intm.Caption = "Events";
            ObservableCollection<RemovableMediaDataClass> RemovableMediaDataClassItemsToChartSource = null;
            ObservableCollection<SeriesData> SeriesDataSeriesChartSource = null;

            if (ChartBase_intm.Name == "Events")
            {
                RemovableMediaDataClassItemsToChartSource = RemovableMediaViewModel_intm.Events;
                SeriesDataSeriesChartSource = RemovableMediaViewModel_intm.EventsSeries;
            }
            else if (ChartBase_intm.Name == "Users")
            {
                RemovableMediaDataClassItemsToChartSource = RemovableMediaViewModel_intm.Users;
                SeriesDataSeriesChartSource = RemovableMediaViewModel_intm.UsersSeries;
            }
            else if (ChartBase_intm.Name == "Computers")
            {
                RemovableMediaDataClassItemsToChartSource = RemovableMediaViewModel_intm.Computers;
                SeriesDataSeriesChartSource = RemovableMediaViewModel_intm.ComputersSeries;
            }
            else if (ChartBase_intm.Name == "Devices")
            {
                RemovableMediaDataClassItemsToChartSource = RemovableMediaViewModel_intm.Devices;
                SeriesDataSeriesChartSource = RemovableMediaViewModel_intm.DevicesSeries;
            }
            else if (ChartBase_intm.Name == "FailedWrites")
            {
                RemovableMediaDataClassItemsToChartSource = RemovableMediaViewModel_intm.FailedWrites;
                SeriesDataSeriesChartSource = RemovableMediaViewModel_intm.FailedWritesSeries;
            }
            else if (ChartBase_intm.Name == "SuccessfulWrites")
            {
                RemovableMediaDataClassItemsToChartSource = RemovableMediaViewModel_intm.SuccessfulWrites;
                SeriesDataSeriesChartSource = RemovableMediaViewModel_intm.SuccessfulWritesSeries;
            }
            else
            {
                System.Windows.MessageBox.Show("Error: Chart_Loaded: No ItemsSource to " + ChartBase_intm.Name);
            }

            // The series shows the view model's item collection for this chart, with Category as
            // the label and Number as the value of each item.
            ChartSeries_intm.ItemsSource = RemovableMediaDataClassItemsToChartSource;

            ChartBase_intm.Series.Add(ChartSeries_intm);

            // Copies the current selection straight away, before the chart draws.
            ChartBase_intm.SelectedItem = RemovableMediaViewModel_intm.SelectedItem;

            ChartBase_intm.SeriesSource = SeriesDataSeriesChartSource;

            // Recursively enumerates all visuals for the progress bar under the chart.
            EnumVisual(ChartBase_intm, ChartBase_intm, 0);
        }

        /// <summary>
        /// Recursive function to enumerate Visaul parameters to look for the chart's Progress Bar
        /// to do what we want with it.
        /// </summary>
        /// <param name="Visual_in"></param>
        private void EnumVisual(System.Windows.Media.Visual Visual_in, ChartBase ChartBase_in, int intDepth_in)
        {
            // Walks the visual tree depth-first and visits every descendant, including those below
            // matched elements.
            for (int intVisual_intm = 0; intVisual_intm < System.Windows.Media.VisualTreeHelper.GetChildrenCount(Visual_in); intVisual_intm++)
            {
                Visual ChildAsVisual_intm = (Visual)System.Windows.Media.VisualTreeHelper.GetChild(Visual_in, intVisual_intm);
                if (ChildAsVisual_intm != null)
                {
                    if (ChildAsVisual_intm is ProgressBar)
                    {
                        // There is a ProgressBar under each chart.
                        ProgressBar ProgressBar_intm = ChildAsVisual_intm as ProgressBar;
                        // Only a ProgressBar named "ChartProgressBar" is changed. Other progress
                        // bars in the tree are left as they are.
                        if (ProgressBar_intm.Name == "ChartProgressBar")
                        {
                            ProgressBar_intm.Visibility = ChartBase_in.ChartProgressBarShow;
                        }
                    }
                    else if (ChildAsVisual_intm is TextBlock)
                    {
                        // There is a ProgressBarText under each chart.
                        TextBlock TextBlock_intm = ChildAsVisual_intm as TextBlock;
                        if (TextBlock_intm.Name == "ChartProgressBarText")
                        {
                            // The text uses the same visibility as the bar, so both are hidden
                            // together when the refresh unit is "None".
                            TextBlock_intm.Visibility = ChartBase_in.ChartProgressBarShow;
                        }
                    }
                }

                // Recursively call this function
                EnumVisual(ChildAsVisual_intm, ChartBase_in, (intVisual_intm + 1));
            }
        }
        #endregion Lowlevel
    }
}
