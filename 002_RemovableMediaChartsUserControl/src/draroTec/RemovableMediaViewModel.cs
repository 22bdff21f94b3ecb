/*
 * Keeps one shared view model for a removable-media dashboard: six chart collections (events,
 * users, computers, devices, failed writes, successful writes), each wrapped in a one-entry
 * SeriesData list for a MetroChart chart, plus progress values and status messages that bindings
 * watch through PropertyChanged. Initialize must run first: it builds the collections and, when no
 * data provider is passed in, gets one from the saved settings and the loader, asking the user
 * through a modal settings window if needed, then starts a repeating 15-minute trim timer.
 * StartDataRetrieval creates one RemovableMediaDataSource per chart name and keeps it in a map
 * keyed by that name. AddData and AddDataFromList apply results to a collection on the dispatcher
 * captured at construction. Reload and StopAllDataRetrieval terminate the sources and empty the
 * collections, and the timer callback trims the provider's cache back to the oldest record any
 * source still uses.
 */
using De.TorstenMandelkow.MetroChart; // https://github.com/TorstenMandelkow/MetroChart
using System;
using System.IO;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Timers;
using RemovableMediaChartsUserControl;
// https://www.codeproject.com/Articles/109236/Binding-an-ObservableCollection-to-a-DataGrid
namespace draroTec {
    /// <summary>
    /// A singleton: the constructor is private and the only instance is the static field below,
    /// reached through Instance.
    /// </summary>
    public class RemovableMediaViewModel : INotifyPropertyChanged, INotifyCollectionChanged {
        /// <summary>
        /// Built during static initialization of the class, so the constructor, and with it
        /// Dispatcher.CurrentDispatcher, runs on the thread that triggers that initialization; the
        /// marshalling in AddData, AddDataFromList and TrimDataInDataProvider targets that thread's
        /// dispatcher.
        /// </summary>
        private static readonly RemovableMediaViewModel instance = new RemovableMediaViewModel();

        public static string m_stringTitleBase = "Removable Media Dashboard";
        /// <summary>
        /// Public and passed by ref into each RemovableMediaDataSource constructor, so that
        /// constructor can replace the provider the whole view model uses.
        /// </summary>
        public RemovableMediaDataProviderInterface m_RemovableMediaDataProviderInstance;
        /// <summary>
        /// Static, so it is shared by the class rather than the instance; it is only created in
        /// InitializeRemovableMediaDataProviderInstance, and only after a provider was obtained
        /// there.
        /// </summary>
        private static Timer m_Timer = null;

        // Note: handle on the main thread.
        private readonly Dispatcher _Dispatcher;
        /// <summary>
        /// Gets the dispatcher.
        /// </summary>
        protected Dispatcher Dispatcher {
            get { return _Dispatcher; }



        }
        // Button Refresh in the main window
        private ICommand m_ICommandButtonRefresh;
        /// <summary>
        /// Set by the hosting UI; ButtonRefresh_Click invokes it with a null RoutedEventArgs, so a
        /// handler must not rely on e.
        /// </summary>
        public delegate void ButtonRefresh_Click_InRemovableMediaChartsUI_ForSCCM(object sender, RoutedEventArgs e);
        public ButtonRefresh_Click_InRemovableMediaChartsUI_ForSCCM m_ButtonRefresh_Click_InRemovableMediaChartsUI_ForSCCM;

        // Button Settings in the main window
        private ICommand m_ICommandButtonSettings;
        /// <summary>
        /// Same arrangement as the Refresh delegate: the Settings command forwards to it with a
        /// null RoutedEventArgs, and nothing happens while it is unset.
        /// </summary>
        public delegate void ButtonSettings_Click_InRemovableMediaChartsUI_ForSCCM(object sender, RoutedEventArgs e);
        public ButtonSettings_Click_InRemovableMediaChartsUI_ForSCCM m_ButtonSettings_Click_InRemovableMediaChartsUI_ForSCCM;

        /// <summary>
        /// Chart layout parsed from the XML configuration by GetChartsConfigurationData; null until
        /// that method gets far enough to create the collection.
        /// </summary>
        private ObservableCollection<ConfigurationData> _Configuration;

        /// <summary>
        /// Per-chart data points; each collection is also the Items of the single SeriesData in the
        /// matching series collection below, so adding to one of these updates what that chart
        /// shows.
        /// </summary>
        private RangeObservableCollection<RemovableMediaDataClass> _Events;
        private RangeObservableCollection<RemovableMediaDataClass> _Users;
        private RangeObservableCollection<RemovableMediaDataClass> _Computers;
        private RangeObservableCollection<RemovableMediaDataClass> _Devices;
        private RangeObservableCollection<RemovableMediaDataClass> _FailedWrites;
        private RangeObservableCollection<RemovableMediaDataClass> _SuccessfulWrites;

        /// <summary>
        /// Each holds exactly one SeriesData after InitializeData2, pointing at the matching data
        /// collection above.
        /// </summary>
        private ObservableCollection<SeriesData> _EventsSeries;
        private ObservableCollection<SeriesData> _UsersSeries;
        private ObservableCollection<SeriesData> _ComputersSeries;
        private ObservableCollection<SeriesData> _DevicesSeries;
        private ObservableCollection<SeriesData> _FailedWritesSeries;
        private ObservableCollection<SeriesData> _SuccessfulWritesSeries;

        /// <summary>
        /// Backing fields for the per-chart progress values and messages; their public setters
        /// raise PropertyChanged only when the value actually changes.
        /// </summary>
        private int _ChartProgressBarValueForRefreshEvents;
        private int _ChartProgressBarValueForRefreshUsers;
        private int _ChartProgressBarValueForRefreshComputers;
        private int _ChartProgressBarValueForRefreshDevices;
        private int _ChartProgressBarValueForRefreshFailedWrites;
        private int _ChartProgressBarValueForRefreshSuccessfulWrites;
        private string _ChartMessageForRefreshEvents;
        private string _ChartMessageForRefreshUsers;
        private string _ChartMessageForRefreshComputers;
        private string _ChartMessageForRefreshDevices;
        private string _ChartMessageForRefreshFailedWrites;
        private string _ChartMessageForRefreshSuccessfulWrites;
        private string _UserControlStatusMessage;

        // Map each chart (e.g., Events, Users, etc) to it's data source
        private Dictionary<string, RemovableMediaDataSource> m_MapOfRemovableMediaDataSource = new Dictionary<string, RemovableMediaDataSource>();

        private RemovableMediaViewModel()
        {
            // Captured once here; every later marshalling call uses this dispatcher, not the
            // dispatcher of whoever calls them.
            _Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        }

        // Destructor
        ~RemovableMediaViewModel()
        {
            // Stops and disposes the static timer so TrimDataInDataProvider is no longer raised;
            // the null check covers the case where no provider was obtained and no timer was
            // created.
            if (m_Timer != null)
            {
                m_Timer.Stop();
                m_Timer.Dispose();
            }
        }

        public static RemovableMediaViewModel Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Must run before ClearAllData, StartDataRetrieval or anything that reads the chart
        /// collections, because InitializeData creates them. A provider passed in is used as is,
        /// and then no trim timer is started; only a null provider leads to the settings lookup and
        /// the timer.
        /// </summary>
        public void Initialize(RemovableMediaDataProviderInterface RemovableMediaDataProviderInterface_in, Window Window_in)
        {
            // The commands wrap this instance's click methods, which forward to the delegate
            // fields; those fields can be set before or after this call.
            ICommandButtonRefresh = new RelayCommand(ButtonRefresh_Click);
            ICommandButtonSettings = new RelayCommand(ButtonSettings_Click);

            m_RemovableMediaDataProviderInstance = RemovableMediaDataProviderInterface_in;
            // Runs before the provider lookup, so the collections exist even when the settings
            // window is cancelled and no provider is found.
            InitializeData();

            if (m_RemovableMediaDataProviderInstance == null)
            {
                InitializeRemovableMediaDataProviderInstance(Window_in);
            }
        }

        /// <summary>
        /// Builds a SettingsWindow without showing it, only to read its active data source, then
        /// closes it; the window is created with the data-source tab hidden and the SCCM flag off.
        /// </summary>
        private SettingsDataSource GetActiveDataSource()
        {
            // Show the settings window to get the active data source
            SettingsWindow l_SettingsWindow = new SettingsWindow(boolIsSCCM_in: false, boolShowDataSourceTab_in: false);
            SettingsDataSource l_CurrentSettingsDataSource = l_SettingsWindow.GetActiveDataSource();
            l_SettingsWindow.Close();
            return l_CurrentSettingsDataSource;
        }

        /// <summary>
        /// Tries the saved settings first; if the loader returns null, shows the modal settings
        /// window with the data-source tab and tries once more after the user confirms. The timer
        /// is started only when one of these attempts yields a provider.
        /// </summary>
        private void InitializeRemovableMediaDataProviderInstance(Window Window_in)
        {
            if (m_RemovableMediaDataProviderInstance == null)
            {
                // Get the datasource
                SettingsDataSource l_CurrentSettingsDataSource = GetActiveDataSource();

                // Get the instance from the loader
                m_RemovableMediaDataProviderInstance = RemovableMediaDataProviderLoader.GetRemovableMediaDataProvider(Window_in, l_CurrentSettingsDataSource);
            }

            // If m_RemovableMediaDataProviderInstance is still null, then there was an issue with the Settings, automatically popup the settings window
            if (m_RemovableMediaDataProviderInstance == null)
            {
                // Show the modal settings window.

                bool? boolDialogResult = RemovableMediaChartsUI.ShowSettingsWindowStatic(boolIsSCCM_in: false, boolShowDataSourceTab_in: true, Window_in);

                // Only an explicit true from the dialog leads to a second attempt; false or null
                // leaves the provider null, and then no timer is created.
                if (boolDialogResult == true)
                {
                    // Get the instance from the loader
                    // Get the datasource
                    SettingsDataSource l_CurrentSettingsDataSource = GetActiveDataSource();
                    // Reads the data source again after the dialog, so settings the user just
                    // saved are used for the second attempt.
                    m_RemovableMediaDataProviderInstance = RemovableMediaDataProviderLoader.GetRemovableMediaDataProvider(Window_in, l_CurrentSettingsDataSource);
                }
            }

            if (m_RemovableMediaDataProviderInstance != null)
            {
                // 900000 ms = 15 × 60 × 1000. No SynchronizingObject is set, so a
                // System.Timers.Timer raises Elapsed on a thread-pool thread; that is why
                // TrimDataInDataProvider marshals to the dispatcher to read the map.
                m_Timer = new Timer( 900000);  // 15 minutes
                // Hook up the Elapsed event for the timer. 
                m_Timer.Elapsed += TrimDataInDataProvider;
                // AutoReset true makes the trim repeat every 15 minutes instead of running once.
                m_Timer.AutoReset = true;
                m_Timer.Enabled = true;
            }
        }

        // Main window button Refresh
        public ICommand ICommandButtonRefresh
        {
            get { return m_ICommandButtonRefresh; }
            set { m_ICommandButtonRefresh = value; }
        }
        /// <summary>
        /// Called through the RelayCommand; does nothing while the hosting UI has not set the
        /// delegate.
        /// </summary>
        public void ButtonRefresh_Click(object sender) {
            if (m_ButtonRefresh_Click_InRemovableMediaChartsUI_ForSCCM != null) {
                m_ButtonRefresh_Click_InRemovableMediaChartsUI_ForSCCM(sender, null);
            }
        }

        // Main window button Settings
        public ICommand ICommandButtonSettings
        {
            get { return m_ICommandButtonSettings; }
            set { m_ICommandButtonSettings = value; }
        }
        /// <summary>
        /// Same forwarding as ButtonRefresh_Click, for the Settings button.
        /// </summary>
        public void ButtonSettings_Click(object sender) {
            if (m_ButtonSettings_Click_InRemovableMediaChartsUI_ForSCCM != null) {
                m_ButtonSettings_Click_InRemovableMediaChartsUI_ForSCCM(sender, null);
            }
        }

        /// <summary>
        /// Runs InitializeData2 for each of the six charts in turn; calling it again clears the
        /// existing collections in place instead of replacing them.
        /// </summary>
        private void InitializeData() {
            InitializeDataEvents();
            InitializeDataUsers();
            InitializeDataComputers();
            InitializeDataDevices();
            InitializeDataFailedWrites();
            InitializeDataSuccessfulWrites();
        }

        /// <summary>
        /// The names passed from here on are display names: "Failed writes" and "Successful writes"
        /// contain spaces, unlike the map keys used by StartDataRetrieval; ManageDetailsForChart
        /// strips the spaces to bridge the two.
        /// </summary>
        private void InitializeDataEvents() {
            string stringChartName = "Events";
            InitializeData2(stringChartName, ref _Events, ref _EventsSeries);
        }

        private void InitializeDataUsers() {
            string stringChartName = "Users";
            InitializeData2(stringChartName, ref _Users, ref _UsersSeries);
        }

        private void InitializeDataComputers() {
            string stringChartName = "Computers";
            InitializeData2(stringChartName, ref _Computers, ref _ComputersSeries);
        }

        private void InitializeDataDevices() {
            string stringChartName = "Devices";
            InitializeData2(stringChartName, ref _Devices, ref _DevicesSeries);
        }

        private void InitializeDataFailedWrites() {
            string stringChartName = "Failed writes";
            InitializeData2(stringChartName, ref _FailedWrites, ref _FailedWritesSeries);
        }

        private void InitializeDataSuccessfulWrites() {
            string stringChartName = "Successful writes";
            InitializeData2(stringChartName, ref _SuccessfulWrites, ref _SuccessfulWritesSeries);
        }

        /// <summary>
        /// Takes the fields by ref so a null field is replaced with a new collection, while an
        /// existing one is cleared and kept, leaving bindings to that same instance in place.
        /// Clearing the series list and then adding one SeriesData means it always ends with
        /// exactly one entry, whose Items is the data collection. PropertyChanged is raised with
        /// the chart name passed in.
        /// </summary>
        private void InitializeData2(string stringChartName_in, ref RangeObservableCollection<RemovableMediaDataClass> ObservableCollection_RemovableMediaDataClass_in, ref ObservableCollection<SeriesData> ObservableCollection_SeriesData_in) {
            if (ObservableCollection_RemovableMediaDataClass_in == null) {
                ObservableCollection_RemovableMediaDataClass_in = new RangeObservableCollection<RemovableMediaDataClass>();
            } else {
                ObservableCollection_RemovableMediaDataClass_in.Clear();
            }
            if (ObservableCollection_SeriesData_in == null) {
                ObservableCollection_SeriesData_in = new ObservableCollection<SeriesData>();
            } else {
                ObservableCollection_SeriesData_in.Clear();
            }
            ObservableCollection_SeriesData_in.Add(new SeriesData { DisplayName = stringChartName_in, Items = ObservableCollection_RemovableMediaDataClass_in });
            NotifyPropertyChanged(stringChartName_in);
        }

        /// <summary>
        /// Picks the collection for ConfigurationData_in.ChartName, replaces any running data
        /// source for that name, then creates and initializes a new one. Requires Initialize to
        /// have run; otherwise the chosen property is null and nothing starts.
        /// </summary>
        public void StartDataRetrieval(ChartBase ChartBase_in, ConfigurationData ConfigurationData_in, bool boolIsSCCM_in) {

            // Select the chart specific collection
            RangeObservableCollection<RemovableMediaDataClass> l_RangeObservableCollection_RemovableMediaDataClass_in = null;
            // Matches config names without spaces, e.g. "FailedWrites"; any other name leaves the
            // local null and the method returns without touching the map.
            switch (ConfigurationData_in.ChartName) {
                case "Events":
                    l_RangeObservableCollection_RemovableMediaDataClass_in = Events;
                    break;
                case "Users":
                    l_RangeObservableCollection_RemovableMediaDataClass_in = Users;
                    break;
                case "Computers":
                    l_RangeObservableCollection_RemovableMediaDataClass_in = Computers;
                    break;
                case "Devices":
                    l_RangeObservableCollection_RemovableMediaDataClass_in = Devices;
                    break;
                case "FailedWrites":
                    l_RangeObservableCollection_RemovableMediaDataClass_in = FailedWrites;
                    break;
                case "SuccessfulWrites":
                    l_RangeObservableCollection_RemovableMediaDataClass_in = SuccessfulWrites;
                    break;
            }
            
            if (l_RangeObservableCollection_RemovableMediaDataClass_in != null) {

                // Terminiate the currently running data source and remove it if it already exists
                if (m_MapOfRemovableMediaDataSource.ContainsKey(ConfigurationData_in.ChartName)) {
                    m_MapOfRemovableMediaDataSource[ConfigurationData_in.ChartName].Terminate();
                    m_MapOfRemovableMediaDataSource.Remove(ConfigurationData_in.ChartName);
                }

                // Start a new data source
                if (!m_MapOfRemovableMediaDataSource.ContainsKey(ConfigurationData_in.ChartName)) {
                    // Initialize is called before the source is stored, so an exception there
                    // leaves the map without an entry for this chart.
                    RemovableMediaDataSource l_RemovableMediaDataSource = new RemovableMediaDataSource(ChartBase_in, ConfigurationData_in, l_RangeObservableCollection_RemovableMediaDataClass_in, ref m_RemovableMediaDataProviderInstance, boolIsSCCM_in);
                    l_RemovableMediaDataSource.Initialize();
                    m_MapOfRemovableMediaDataSource.Add(ConfigurationData_in.ChartName, l_RemovableMediaDataSource);
                }
            }
        }

        /// <summary>
        /// Leaves no sources running and all six collections empty; charts only refill after
        /// StartDataRetrieval is called again for each chart. The provider cache is cleared only if
        /// a provider exists.
        /// </summary>
        public void Reload() {
            // Reload settings, reload all charts
            StopAllDataRetrieval();
            ClearAllData();
            if (m_RemovableMediaDataProviderInstance != null) {
                // Since settings might have changed, get rid of all data in the transient data provider.
                m_RemovableMediaDataProviderInstance.ClearData();
            }
        }

        /// <summary>
        /// Terminates every source first and then empties the map in one step, since removing
        /// entries inside the foreach would invalidate the enumerator.
        /// </summary>
        public void StopAllDataRetrieval() {
            if (m_MapOfRemovableMediaDataSource.Count > 0) {
                foreach (KeyValuePair<string, RemovableMediaDataSource> handler in m_MapOfRemovableMediaDataSource) {
                    handler.Value.Terminate();
                }
                m_MapOfRemovableMediaDataSource.Clear();
            }
        }

        /// <summary>
        /// Requires Initialize to have run, or these properties are null and Clear throws. Only
        /// contents are cleared; the SeriesData items keep pointing at the same collection
        /// instances.
        /// </summary>
        public void ClearAllData() {
            Events.Clear();
            Users.Clear();
            Computers.Clear();
            Devices.Clear();
            FailedWrites.Clear();
            SuccessfulWrites.Clear();
        }

        /// <summary>
        /// Safe to call from any thread: on the dispatcher thread the item is applied at once;
        /// otherwise BeginInvoke queues it at DataBind priority and returns straight away, so the
        /// item may not be in the collection yet when AddData returns.
        /// </summary>
        public void AddData(ObservableCollection<RemovableMediaDataClass> ObservableCollectionRemovableMediaDataClass_in, RemovableMediaDataClass RemovableMediaDataClass_in) {
            System.Action<object[]> action_AddData = AddData2;

            // public param, stays in a thread safe context
            object[] arg = { ObservableCollectionRemovableMediaDataClass_in, RemovableMediaDataClass_in };

            if (Dispatcher.CheckAccess()) {
                action_AddData.Invoke(arg); // Already on the UI thread, just invoke
            } else {
                Dispatcher.BeginInvoke(DispatcherPriority.DataBind, action_AddData, arg);
            }
        }
        /// <summary>
        /// Adds the item when the collection does not already contain it; otherwise looks up the
        /// first item with the same Category and copies Number across. For example, an existing
        /// item with Category "A" and Number 3 and an incoming match with Number 5 leaves one "A"
        /// item whose Number is 5, with no second item added.
        /// </summary>
        private void AddData2(object[] objectArray_in) {
            // Unpack parameters
            ObservableCollection<RemovableMediaDataClass> l_ObservableCollectionRemovableMediaDataClass = objectArray_in[0] as ObservableCollection<RemovableMediaDataClass>;
            RemovableMediaDataClass l_RemovableMediaDataClass = objectArray_in[1] as RemovableMediaDataClass;

            // Contains uses the equality of RemovableMediaDataClass, while the update branch below
            // matches on Category alone.
            if (!l_ObservableCollectionRemovableMediaDataClass.Contains(l_RemovableMediaDataClass)) {
                Trace.WriteLine(string.Format("RemovableMediaViewModel.AddData2, adding {0}", l_RemovableMediaDataClass.Category));

                l_ObservableCollectionRemovableMediaDataClass.Add(l_RemovableMediaDataClass);
            } else {
                // Contains the Category, the Number may have been updated, update it
                RemovableMediaDataClass l_RemovableMediaDataClassExisting = l_ObservableCollectionRemovableMediaDataClass.FirstOrDefault(i => i.Category == l_RemovableMediaDataClass.Category);
                // When no item has the same Category the incoming value is dropped and only a
                // trace line is written.
                if (l_RemovableMediaDataClassExisting != null) {
                    // Number is written only when it differs, so an unchanged value does not
                    // trigger a property change on the existing item.
                    if (l_RemovableMediaDataClassExisting.Number != l_RemovableMediaDataClass.Number) {
                        Trace.WriteLine(string.Format("RemovableMediaViewModel.AddData2, updating {0}", l_RemovableMediaDataClass.Category));
                        l_RemovableMediaDataClassExisting.Number = l_RemovableMediaDataClass.Number;
                    }
                } else {
                    Trace.WriteLine(string.Format("RemovableMediaViewModel.AddData2, ERROR: FirstOrDefault returned null for  {0}", l_RemovableMediaDataClass.Category));
                }
            }
        }
        /// <summary>
        /// Same thread handling as AddData, but for a whole list: AddRange on the collection
        /// receives every item in one call, with no Contains or Category check, so duplicates are
        /// kept.
        /// </summary>
        public void AddDataFromList(RangeObservableCollection<RemovableMediaDataClass> ObservableCollectionRemovableMediaDataClass_in, List<RemovableMediaDataClass> ListOfRemovableMediaDataClass_in) {
            System.Action<object[]> action_AddData = AddData3;

            // public param, stays in a thread safe context
            object[] arg = { ObservableCollectionRemovableMediaDataClass_in, ListOfRemovableMediaDataClass_in };

            if (Dispatcher.CheckAccess()) {
                action_AddData.Invoke(arg); // Already on the UI thread, just invoke
            } else {
                Dispatcher.BeginInvoke(DispatcherPriority.DataBind, action_AddData, arg);
            }
        }
        /// <summary>
        /// Unpacks the two arguments in the order AddDataFromList packed them: the target
        /// collection, then the list.
        /// </summary>
        private void AddData3(object[] objectArray_in) {
            // Unpack parameters
            RangeObservableCollection<RemovableMediaDataClass> l_RangeObservableCollectionRemovableMediaDataClass = objectArray_in[0] as RangeObservableCollection<RemovableMediaDataClass>;
            List<RemovableMediaDataClass> l_ListOfRemovableMediaDataClass = objectArray_in[1] as List<RemovableMediaDataClass>;

            l_RangeObservableCollectionRemovableMediaDataClass.AddRange(l_ListOfRemovableMediaDataClass);
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. The cutoff is the earliest
        /// m_DateTimeUniversalOldestRecordUsed over all data sources, and only when every source
        /// has run; otherwise the provider is not trimmed.
        /// </summary>
        private void TrimDataInDataProvider(object source, ElapsedEventArgs e) {
            // Trim the data in the data provider that is cached locally.
            // Calculate the cutoff date, make this cutoff date to be the local datetime of the oldest record in all the data source.
            DateTime l_DateTimeCutoffDate = DateTime.Now;   // cutoff is now if none of the data source queries have been executed yet.
            // Starts at the same value as the cutoff, so if nothing lowers it the comparison at
            // the end sees equality and the trim is skipped.
            DateTime l_DateTimeMinimumCutoffDate = l_DateTimeCutoffDate;
            bool l_boolAllDataSourceHaveRun = false;
            // The UI thread starts and stops the data sources, so the map is copied there and the copy is read here.
            Dictionary<string, RemovableMediaDataSource> l_MapOfRemovableMediaDataSource = Dispatcher.Invoke(() => new Dictionary<string, RemovableMediaDataSource>(m_MapOfRemovableMediaDataSource));
            if (l_MapOfRemovableMediaDataSource.Count > 0) {
                // If all of the data sources have run, then only should we consider trimming the data.
                // For example, not all of the queries will have been executed if a data retrieval query has not finished and there was a call to trim the data.
                int intCountOfNotNullHandlesRun = 0;
                foreach (KeyValuePair<string, RemovableMediaDataSource> handler in l_MapOfRemovableMediaDataSource) {
                    // A source counts as having run once this counter is above 1, that is, 2 or
                    // more.
                    if (handler.Value.m_ulongCalledGetSecRMMDataCount > 1) {
                        intCountOfNotNullHandlesRun += 1;
                    }
                }

                // Every source in the copy must have run; with three sources and only two counted,
                // no cutoff is computed and nothing is trimmed.
                if (intCountOfNotNullHandlesRun == l_MapOfRemovableMediaDataSource.Count) {
                    l_boolAllDataSourceHaveRun = true;
                }

                if (l_boolAllDataSourceHaveRun) {
                    foreach (KeyValuePair<string, RemovableMediaDataSource> handler in l_MapOfRemovableMediaDataSource) {
                        // Keeps the smallest value: with now at 12:00 and sources reporting 08:00,
                        // 09:30 and 10:00, the cutoff becomes 08:00.
                        if (handler.Value.m_DateTimeUniversalOldestRecordUsed < l_DateTimeMinimumCutoffDate) {
                            l_DateTimeMinimumCutoffDate = handler.Value.m_DateTimeUniversalOldestRecordUsed;
                        }
                    }
                }
            }
            // Trims only when some source lowered the cutoff below now; an empty map, a source
            // that has not run, or no earlier time all leave it equal to Now and skip the call.
            if (l_DateTimeMinimumCutoffDate != l_DateTimeCutoffDate) {
                Trace.WriteLine("RemovableMediaViewModel.TrimDataInDataProvider, calling provider...");
                m_RemovableMediaDataProviderInstance.TrimData(l_DateTimeMinimumCutoffDate);
            }
        }

        public ObservableCollection<ConfigurationData> Configuration {
            get { return _Configuration; }
            set {
                _Configuration = value;
            }
        }
        /// <summary>
        /// Reads the XML config file and rebuilds Configuration from each Chart element. A missing
        /// file shows a message and leaves Configuration unchanged; an empty file does the same
        /// silently.
        /// </summary>
        public void GetChartsConfigurationData() {

            string l_stringConfigurationFile = RemovableMediaConfig.Instance.GetConfigurationFile();
            if (File.Exists(l_stringConfigurationFile)) {
                string l_stringConfigurationFileContents = RemovableMediaConfig.Instance.GetConfigurationFileContents();
                if (!string.IsNullOrEmpty(l_stringConfigurationFileContents)) {
                    try {
                        // Parse errors, a missing child element and a bad boolDisplay all land in
                        // the catch below and show the file contents with the exception message.
                        XDocument l_XDocument = XDocument.Parse(l_stringConfigurationFileContents);
                        // The new collection is assigned before the loop, so if a later Chart
                        // element fails, Configuration keeps the charts already added before the
                        // failure.
                        Configuration = new ObservableCollection<ConfigurationData>();
                        foreach (XElement xelement in l_XDocument.Descendants("Chart")) {
                            ConfigurationData l_ConfigurationData = new ConfigurationData();

                            // Element returns null for a missing child, and reading Value from it
                            // throws, so each Chart must contain all eleven elements read here.
                            string l_stringboolDisplay = xelement.Element("boolDisplay").Value;
                            string l_stringChartName = xelement.Element("ChartName").Value;
                            string l_stringChartTitle = xelement.Element("ChartTitle").Value;
                            string l_stringChartSubtitle = xelement.Element("ChartSubtitle").Value;
                            string l_stringintRow = xelement.Element("intRow").Value;
                            string l_stringintColumn = xelement.Element("intColumn").Value;
                            string l_stringChartType = xelement.Element("ChartType").Value;
                            string l_stringintDataAmountValue = xelement.Element("intDataAmountValue").Value;
                            string l_stringDataAmountUnitOfMeasure = xelement.Element("DataAmountUnitOfMeasure").Value;
                            string l_stringintRefreshValue = xelement.Element("intRefreshValue").Value;
                            string l_stringRefreshValueUnitOfMeasure = xelement.Element("RefreshValueUnitOfMeasure").Value;

                            // bool.Parse accepts only true or false, in any case and with
                            // surrounding whitespace; any other text throws and stops the load at
                            // this chart.
                            l_ConfigurationData.boolDisplay = bool.Parse(l_stringboolDisplay);
                            l_ConfigurationData.ChartName = l_stringChartName;
                            l_ConfigurationData.ChartTitle = l_stringChartTitle;
                            l_ConfigurationData.ChartSubtitle = l_stringChartSubtitle;
                            // The TryParse result is ignored, so a value that does not parse
                            // becomes 0: an intRow of "abc" gives row 0.
                            Int32.TryParse(l_stringintRow, out int l_intRow);
                            l_ConfigurationData.intRow = l_intRow;
                            Int32.TryParse(l_stringintColumn, out int l_intColumn);
                            l_ConfigurationData.intColumn = l_intColumn;
                            l_ConfigurationData.ChartType = l_stringChartType;
                            Int32.TryParse(l_stringintDataAmountValue, out int l_intintDataAmountValue);
                            l_ConfigurationData.intDataAmountValue = l_intintDataAmountValue;
                            l_ConfigurationData.DataAmountUnitOfMeasure = l_stringDataAmountUnitOfMeasure;
                            Int32.TryParse(l_stringintRefreshValue, out int l_intintRefreshValue);
                            l_ConfigurationData.intRefreshValue = l_intintRefreshValue;
                            l_ConfigurationData.RefreshUnitOfMeasure = l_stringRefreshValueUnitOfMeasure;

                            Configuration.Add(l_ConfigurationData);
                        }
                    } catch (Exception ex) {
                        MessageBox.Show("Error: " + "RemovableMediaViewModel.GetConfigurationData:\n" + "Could not load config XML file:\n" + l_stringConfigurationFileContents + "\n" + ex.Message);
                    }
                }
            } else {
                MessageBox.Show("Error: " + "RemovableMediaViewModel.GetConfigurationData:\n" + l_stringConfigurationFile + "\n" + "not found.");
            }
        }
        /// <summary>
        /// These setters raise no PropertyChanged and do not update the SeriesData, so a collection
        /// assigned here is not what the matching chart displays; the series keeps the collection
        /// it was given in InitializeData2.
        /// </summary>
        public RangeObservableCollection<RemovableMediaDataClass> Events {
            get { return _Events; }
            set {
                _Events = value;
            }
        }
        public RangeObservableCollection<RemovableMediaDataClass> Users {
            get { return _Users; }
            set {
                _Users = value;
            }
        }
        public RangeObservableCollection<RemovableMediaDataClass> Computers {
            get { return _Computers; }
            set {
                _Computers = value;
            }
        }
        public RangeObservableCollection<RemovableMediaDataClass> Devices {
            get { return _Devices; }
            set {
                _Devices = value;
            }
        }
        public RangeObservableCollection<RemovableMediaDataClass> FailedWrites {
            get { return _FailedWrites; }
            set {
                _FailedWrites = value;
            }
        }
        public RangeObservableCollection<RemovableMediaDataClass> SuccessfulWrites {
            get { return _SuccessfulWrites; }
            set {
                _SuccessfulWrites = value;
            }
        }

        /// <summary>
        /// Series setters likewise raise no PropertyChanged, so a binding to a series property does
        /// not see a replaced list.
        /// </summary>
        public ObservableCollection<SeriesData> EventsSeries {
            get { return _EventsSeries; }
            set {
                _EventsSeries = value;
            }
        }
        public ObservableCollection<SeriesData> UsersSeries {
            get { return _UsersSeries; }
            set {
                _UsersSeries = value;
            }
        }
        public ObservableCollection<SeriesData> ComputersSeries {
            get { return _ComputersSeries; }
            set {
                _ComputersSeries = value;
            }
        }
        public ObservableCollection<SeriesData> DevicesSeries {
            get { return _DevicesSeries; }
            set {
                _DevicesSeries = value;
            }
        }
        public ObservableCollection<SeriesData> FailedWritesSeries {
            get { return _FailedWritesSeries; }
            set {
                _FailedWritesSeries = value;
            }
        }
        public ObservableCollection<SeriesData> SuccessfulWritesSeries {
            get { return _SuccessfulWritesSeries; }
            set {
                _SuccessfulWritesSeries = value;
            }
        }

        // INotifyCollectionChanged Members ------------------------------------------
#pragma warning disable 67
        // http://drwpf.com/blog/2007/10/05/managing-large-collections-with-data-binding-in-wpf-part-3/
        public event NotifyCollectionChangedEventHandler CollectionChanged;


        // INotifyPropertyChanged Members ---------------------------------------------
        private void NotifyPropertyChanged(String property) {
            // Raised on whichever thread sets the property, with nothing sent while no handler is
            // attached.
            if (PropertyChanged != null) {
                // http://drwpf.com/blog/2007/10/05/managing-large-collections-with-data-binding-in-wpf-part-3/
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        private void RemovableMediaViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing field for SelectedItem.
        /// </summary>
        private object selectedItem;

        /// <summary>
        /// The progress and message setters below share one rule: assign and notify only when the
        /// new value differs, so setting the same value again sends no event.
        /// </summary>
        public int ChartProgressBarValueForRefreshEvents {
            get { return _ChartProgressBarValueForRefreshEvents; }
            set {
                if (_ChartProgressBarValueForRefreshEvents != value) {
                    _ChartProgressBarValueForRefreshEvents = value;
                    NotifyPropertyChanged("ChartProgressBarValueForRefreshEvents");
                }
            }
        }
        public int ChartProgressBarValueForRefreshUsers {
            get { return _ChartProgressBarValueForRefreshUsers; }
            set {
                if (_ChartProgressBarValueForRefreshUsers != value) {
                    _ChartProgressBarValueForRefreshUsers = value;
                    NotifyPropertyChanged("ChartProgressBarValueForRefreshUsers");
                }
            }
        }
        public int ChartProgressBarValueForRefreshComputers {
            get { return _ChartProgressBarValueForRefreshComputers; }
            set {
                if (_ChartProgressBarValueForRefreshComputers != value) {
                    _ChartProgressBarValueForRefreshComputers = value;
                    NotifyPropertyChanged("ChartProgressBarValueForRefreshComputers");
                }
            }
        }
        public int ChartProgressBarValueForRefreshDevices {
            get { return _ChartProgressBarValueForRefreshDevices; }
            set {
                if (_ChartProgressBarValueForRefreshDevices != value) {
                    _ChartProgressBarValueForRefreshDevices = value;
                    NotifyPropertyChanged("ChartProgressBarValueForRefreshDevices");
                }
            }
        }
        public int ChartProgressBarValueForRefreshFailedWrites {
            get { return _ChartProgressBarValueForRefreshFailedWrites; }
            set {
                if (_ChartProgressBarValueForRefreshFailedWrites != value) {
                    _ChartProgressBarValueForRefreshFailedWrites = value;
                    NotifyPropertyChanged("ChartProgressBarValueForRefreshFailedWrites");
                }
            }
        }
        public int ChartProgressBarValueForRefreshSuccessfulWrites {
            get { return _ChartProgressBarValueForRefreshSuccessfulWrites; }
            set {
                if (_ChartProgressBarValueForRefreshSuccessfulWrites != value) {
                    _ChartProgressBarValueForRefreshSuccessfulWrites = value;
                    NotifyPropertyChanged("ChartProgressBarValueForRefreshSuccessfulWrites");
                }
            }
        }
        /// <summary>
        /// String comparison here is by value, so assigning an equal string built elsewhere sends
        /// no notification.
        /// </summary>
        public string ChartMessageForRefreshEvents {
            get { return _ChartMessageForRefreshEvents; }
            set {
                if (_ChartMessageForRefreshEvents != value) {
                    _ChartMessageForRefreshEvents = value;
                    NotifyPropertyChanged("ChartMessageForRefreshEvents");
                }
            }
        }
        public string ChartMessageForRefreshUsers {
            get { return _ChartMessageForRefreshUsers; }
            set {
                if (_ChartMessageForRefreshUsers != value) {
                    _ChartMessageForRefreshUsers = value;
                    NotifyPropertyChanged("ChartMessageForRefreshUsers");
                }
            }
        }
        public string ChartMessageForRefreshComputers {
            get { return _ChartMessageForRefreshComputers; }
            set {
                if (_ChartMessageForRefreshComputers != value) {
                    _ChartMessageForRefreshComputers = value;
                    NotifyPropertyChanged("ChartMessageForRefreshComputers");
                }
            }
        }
        public string ChartMessageForRefreshDevices {
            get { return _ChartMessageForRefreshDevices; }
            set {
                if (_ChartMessageForRefreshDevices != value) {
                    _ChartMessageForRefreshDevices = value;
                    NotifyPropertyChanged("ChartMessageForRefreshDevices");
                }
            }
        }
        public string ChartMessageForRefreshFailedWrites {
            get { return _ChartMessageForRefreshFailedWrites; }
            set {
                if (_ChartMessageForRefreshFailedWrites != value) {
                    _ChartMessageForRefreshFailedWrites = value;
                    NotifyPropertyChanged("ChartMessageForRefreshFailedWrites");
                }
            }
        }
        public string ChartMessageForRefreshSuccessfulWrites {
            get { return _ChartMessageForRefreshSuccessfulWrites; }
            set {
                if (_ChartMessageForRefreshSuccessfulWrites != value) {
                    _ChartMessageForRefreshSuccessfulWrites = value;
                    NotifyPropertyChanged("ChartMessageForRefreshSuccessfulWrites");
                }
            }
        }
        /// <summary>
        /// Dashboard-wide status text, using the same change-only notification as the per-chart
        /// messages.
        /// </summary>
        public string UserControlStatusMessage {
            get { return _UserControlStatusMessage; }
            set {
                if (_UserControlStatusMessage != value) {
                    _UserControlStatusMessage = value;
                    NotifyPropertyChanged("UserControlStatusMessage");
                }
            }
        }
        /// <summary>
        /// Unlike the other properties, this setter raises PropertyChanged on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public object SelectedItem {
            get {
                return selectedItem;
            }

            set {
                selectedItem = value;
                NotifyPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Strips spaces from the chart name so a display name like "Failed writes" matches the map
        /// key "FailedWrites"; an unknown name does nothing. Whatever the value of the flag, every
        /// other source has StopDetails called first, then the start or stop request is forwarded
        /// to the chosen source along with the button.
        /// </summary>
        public void ManageDetailsForChart(string stringChartName_in, bool boolStartOrStopDetails_in, Button Button_in) {
            string l_stringChartName_in = stringChartName_in.Replace(" ", "");
            if (m_MapOfRemovableMediaDataSource.ContainsKey(l_stringChartName_in)) {
                RemovableMediaDataSource l_RemovableMediaDataSource = m_MapOfRemovableMediaDataSource[l_stringChartName_in];
                if (l_RemovableMediaDataSource != null) {
                    // To make this a bit eaiser to use, stop all the other chart data details before starting this charts data if boolStartOrStopDetails_in is true
                    foreach (KeyValuePair<string, RemovableMediaDataSource> handler in m_MapOfRemovableMediaDataSource) {
                        if (handler.Value != null) {
                            RemovableMediaDataSource RemovableMediaDataSource_in_it = handler.Value;
                            // Compares by reference, so only the chosen source is skipped when the
                            // others are stopped.
                            if (RemovableMediaDataSource_in_it != l_RemovableMediaDataSource) {
                                RemovableMediaDataSource_in_it.StopDetails();
                            }
                        }
                    }
                    // Start/Stop for this charts data
                    l_RemovableMediaDataSource.ManageDetailsForChart(l_stringChartName_in, boolStartOrStopDetails_in, Button_in);
                }
            }
        }
    }
}
