/*
 * Feeds one chart. A background task fetches events from the provider once, then again each time a
 * one-second timer has counted up to the refresh interval. Each fetch, under a lock shared by all
 * charts, keeps the provider's events that lie in the data window and suit the chart, counts them
 * per category column, and pushes the counts to the chart's collection through the view model.
 * Progress and status text reach the view model by reflection on per-chart property names; the
 * kept events go to a running details client after each refresh, and Terminate stops the timer and
 * the details.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Controls;
using De.TorstenMandelkow.MetroChart;
using RemovableMediaChartsUserControl;
using secRMMParsing;

namespace draroTec
{
    /// <summary>
    /// Drives one chart: gets the provider's events on the chart's refresh timer, counts the events
    /// inside the chart's data window by the chart's category column, hands the counts to the view
    /// model, and runs the chart's details.
    /// </summary>
    public class RemovableMediaDataSource
    {
        #region Variables

        /// <summary>
        /// Shared by every chart, so a count never reads the provider's events while another chart
        /// adds to them.
        /// </summary>
        private static readonly object m_objectLockForDataSources = new object();

        // Blocked writes (the authorization failures on a write) and completed writes.
        private static readonly HashSet<long> m_HashSetFailedWriteIds = new HashSet<long> { 500, 501, 502, 503, 504, 505, 506, 511, 513, 515, 3221225972 };
        /// <summary>
        /// Instance id of a completed write; SuccessfulWrites keeps only these, or records named as
        /// write-completed.
        /// </summary>
        private const long m_longSuccessfulWriteId = 402;
        // Azure Log records carry id 0; they are matched by the Event names that those ids' classes write.
        private static readonly HashSet<string> m_HashSetFailedWriteNames = new HashSet<string> { secRMMEventUserAuthorizationFailed.m_stringEventName, secRMMEventProgramAuthorizationFailed.m_stringEventName, secRMMEventSerialNumberAuthorizationFailedWrite.m_stringEventName, secRMMEventUnknownSourceFailed.m_stringEventName, secRMMEventSourceDirectoryAuthorizationFailed.m_stringEventName, secRMMEventSourceFileExtensionAuthorizationFailed.m_stringEventName, secRMMEventInternalIdAuthorizationFailed.m_stringEventName, secRMMEventBlockCdDvdWritesFailedWrite.m_stringEventName, secRMMEventAllowBitLockerOnlyAuthorizationFailedWrite.m_stringEventName, secRMMEventAllowRMSFilesOnly.m_stringEventName };

        /// <summary>
        /// Passed to the provider with each fetch and incremented only when fetching and counting
        /// did not throw, so 0 marks the first call.
        /// </summary>
        public ulong m_ulongCalledGetSecRMMDataCount = 0;
        /// <summary>
        /// Set by each count to the start of its data window, in UTC.
        /// </summary>
        public DateTime m_DateTimeUniversalOldestRecordUsed = DateTime.UtcNow;

        private ChartBase m_ChartBase;
        private ConfigurationData m_ConfigurationData;
        private RangeObservableCollection<RemovableMediaDataClass> m_RangeObservableCollection;
        private RemovableMediaDataProviderInterface m_RemovableMediaDataProviderInterface;
        private bool m_boolIsSCCM;

        private readonly object m_objectLockForTimer = new object();
        private Timer m_Timer = null;
        private bool m_boolTerminated = false;
        private double m_doubleRefreshSeconds;
        /// <summary>
        /// Seconds counted by timer ticks since the last fetch.
        /// </summary>
        private int m_intSecondsSinceRefresh = 0;
        private string m_stringLastRefreshMessage = "";

        /// <summary>
        /// Every category ever counted for this chart, compared case-insensitively, so later
        /// refreshes can send 0 for ones that drop out.
        /// </summary>
        private HashSet<string> m_HashSetCategoriesShown = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Events that went into the last count; replaced by a new dictionary rather than changed,
        /// so a reader holds one consistent set.
        /// </summary>
        private Dictionary<DateTime, secRMMEventBaseClass> m_DictionaryOfChartEvents = new Dictionary<DateTime, secRMMEventBaseClass>();
        private RemovableMediaDetails m_RemovableMediaDetails = null;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Stores the chart, its settings, the collection the chart shows and the provider; nothing
        /// is fetched until Initialize.
        /// </summary>
        public RemovableMediaDataSource(ChartBase ChartBase_in, ConfigurationData ConfigurationData_in, RangeObservableCollection<RemovableMediaDataClass> RangeObservableCollection_in, ref RemovableMediaDataProviderInterface RemovableMediaDataProviderInterface_in, bool boolIsSCCM_in)
        {
            m_ChartBase = ChartBase_in;
            m_ConfigurationData = ConfigurationData_in;
            m_RangeObservableCollection = RangeObservableCollection_in;
            // The ref parameter is only read; the chart keeps the provider object current at
            // construction.
            m_RemovableMediaDataProviderInterface = RemovableMediaDataProviderInterface_in;
            m_boolIsSCCM = boolIsSCCM_in;

            // The details button goes through the view model, which stops the other charts' details first.
            m_ChartBase.m_OnDetailsForChartDelegate = RemovableMediaViewModel.Instance.ManageDetailsForChart;
        }

        #endregion Constructor

        #region Public

        /// <summary>
        /// The first fetch runs at once; the refresh timer starts after it, unless the refresh
        /// unit is None (fetch once).
        /// </summary>
        public void Initialize()
        {
            // E.g. 5 Minutes gives 300 seconds; None or an unknown unit gives 0, which keeps the
            // timer from starting.
            m_doubleRefreshSeconds = GetSeconds(m_ConfigurationData.intRefreshValue, m_ConfigurationData.RefreshUnitOfMeasure);
            // A slow first fetch does not block the caller, and the timer begins only after that
            // fetch returns.
            Task.Run(() =>
            {
                Refresh();
                StartRefreshTimer();
            });
        }

        /// <summary>
        /// May run during a fetch; the fetch then stops early or skips pushing data, and the timer
        /// is not restarted.
        /// </summary>
        public void Terminate()
        {
            lock (m_objectLockForTimer)
            {
                // Set under the timer lock so StartRefreshTimer and the restart after a tick both
                // see it.
                m_boolTerminated = true;
                if (m_Timer != null)
                {
                    m_Timer.Stop();
                    m_Timer.Dispose();
                    m_Timer = null;
                }
            }
            StopDetails();
        }

        public void StopDetails()
        {
            if (m_RemovableMediaDetails != null)
            {
                m_RemovableMediaDetails.Stop();
                m_RemovableMediaDetails = null;
            }
        }

        /// <summary>
        /// Starts the spreadsheet with this chart's events over DDE (the button turns on), or stops it.
        /// </summary>
        public void ManageDetailsForChart(string stringChartName_in, bool boolStartOrStopDetails_in, Button Button_in)
        {
            // Any running details stop first, so a start replaces them and a stop needs nothing
            // more.
            StopDetails();
            if (boolStartOrStopDetails_in)
            {
                // Inside the console there is no dashboard window to take the title from.
                string l_stringWindowTitle = m_boolIsSCCM ? RemovableMediaViewModel.m_stringTitleBase : RemovableMediaDataProviderLoader.GetWindowTitleFromDataSource(m_ChartBase);
                RemovableMediaDetails l_RemovableMediaDetails = new RemovableMediaDetails();
                // If Start fails, the button keeps its colour and no details are kept.
                if (l_RemovableMediaDetails.Start(stringChartName_in, l_stringWindowTitle, Button_in))
                {
                    Button_in.Background = De.TorstenMandelkow.MetroChart.Themes.Generic.m_SolidColorBrush_ButtonIs_On;
                    m_RemovableMediaDetails = l_RemovableMediaDetails;
                    // The add-in connects once the spreadsheet has loaded; the events go out then and after every refresh.
                    Task.Run(() =>
                    {
                        // The wait runs on a pool thread so the caller returns at once; if the
                        // client does not connect, nothing is sent from here.
                        if (l_RemovableMediaDetails.WaitUntilClientConnects())
                        {
                            SendDetails();
                        }
                    });
                }
            }
        }

        #endregion Public

        #region Private

        private void StartRefreshTimer()
        {
            lock (m_objectLockForTimer)
            {
                // A chart terminated during the first fetch, or with a zero interval, gets no
                // timer.
                if (!m_boolTerminated && m_doubleRefreshSeconds > 0)
                {
                    // Ticks every second to move the chart's progress bar towards the next refresh.
                    m_Timer = new Timer(1000);
                    m_Timer.Elapsed += Timer_Elapsed;
                    m_Timer.AutoReset = true;
                    m_Timer.Enabled = true;
                }
            }
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Timer l_Timer = (Timer)sender;
            // E.g. with 300 s, tick 60 shows 20 % and "next refresh in 240 s"; the fetch runs on
            // tick 300.
            m_intSecondsSinceRefresh++;
            if (m_intSecondsSinceRefresh >= m_doubleRefreshSeconds)
            {
                // No ticks while fetching, so fetches never overlap.
                l_Timer.Stop();
                // Reset before the fetch, so the next interval is measured from this refresh.
                m_intSecondsSinceRefresh = 0;
                Refresh();
                // If Terminate ran during the fetch, it has already stopped and disposed this
                // timer, so the timer is not started again.
                lock (m_objectLockForTimer)
                {
                    if (!m_boolTerminated)
                    {
                        l_Timer.Start();
                    }
                }
            }
            else
            {
                // Integer seconds times 100, divided by the double interval and truncated to a
                // whole percent.
                SetViewModelProperty("ChartProgressBarValueForRefresh", (int)(m_intSecondsSinceRefresh * 100 / m_doubleRefreshSeconds));
                SetViewModelProperty("ChartMessageForRefresh", string.Format("{0}, next refresh in {1} s", m_stringLastRefreshMessage, (int)(m_doubleRefreshSeconds - m_intSecondsSinceRefresh)));
            }
        }

        private void Refresh()
        {
            if (m_RemovableMediaDataProviderInterface == null)
            {
                SetViewModelProperty("ChartMessageForRefresh", "No data source.");
                return;
            }

            SetViewModelProperty("ChartProgressBarValueForRefresh", 0);
            SetViewModelProperty("ChartMessageForRefresh", "Getting data...");
            try
            {
                List<RemovableMediaDataClass> l_ListOfRemovableMediaDataClass;
                // The static lock covers both the fetch and the count, so charts sharing a
                // provider take turns and never count while another chart's fetch fills the
                // provider's events.
                lock (m_objectLockForDataSources)
                {
                    // Checked inside the lock so a chart terminated while waiting for it does no
                    // fetch.
                    if (m_boolTerminated)
                    {
                        return;
                    }
                    m_RemovableMediaDataProviderInterface.GetSecRMMData(m_ConfigurationData.ChartName, m_ulongCalledGetSecRMMDataCount);
                    l_ListOfRemovableMediaDataClass = CountEventsInDataWindow();
                }

                // A chart terminated after counting gets no data pushed, though the rest of the
                // refresh still runs.
                if (!m_boolTerminated)
                {
                    AddDataToChart(l_ListOfRemovableMediaDataClass);
                }
                m_ulongCalledGetSecRMMDataCount++;

                // The number is of the events kept for this chart in the window, not of every
                // fetched event.
                m_stringLastRefreshMessage = string.Format("{0} events, refreshed at {1}", m_DictionaryOfChartEvents.Count, DateTime.Now.ToLongTimeString());
                SetViewModelProperty("ChartMessageForRefresh", m_stringLastRefreshMessage);
                SendDetails();
            }
            catch (Exception ex)
            {
                // The failure only sets the status; the timer still restarts after Refresh
                // returns, so the next interval tries again.
                Trace.WriteLine(string.Format("RemovableMediaDataSource.Refresh, {0}: {1}", m_ConfigurationData.ChartName, ex));
                SetViewModelProperty("ChartMessageForRefresh", "Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Counts this chart's events from the start of its data window on, by its category column,
        /// and keeps them for the details.
        /// </summary>
        private List<RemovableMediaDataClass> CountEventsInDataWindow()
        {
            // E.g. 2 Days puts the start 172800 seconds before now; None gives 0 seconds, so only
            // events stamped at or after this moment count.
            DateTime l_DateTimeUniversalWindowStart = DateTime.UtcNow.AddSeconds(-GetSeconds(m_ConfigurationData.intDataAmountValue, m_ConfigurationData.DataAmountUnitOfMeasure));
            int l_intColumn = GetCategoryColumn(m_ConfigurationData.ChartName);
            Dictionary<string, float> l_DictionaryOfCounts = new Dictionary<string, float>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<DateTime, secRMMEventBaseClass> l_DictionaryOfChartEvents = new Dictionary<DateTime, secRMMEventBaseClass>();

            // ToArray iterates over a snapshot of the provider's events.
            foreach (KeyValuePair<DateTime, secRMMEventBaseClass> l_KeyValuePair in m_RemovableMediaDataProviderInterface.DictionaryOfSecRMMEvents.ToArray())
            {
                // Event log times are local; the other providers' are UTC.
                DateTime l_DateTimeUniversal = l_KeyValuePair.Key.Kind == DateTimeKind.Local ? l_KeyValuePair.Key.ToUniversalTime() : l_KeyValuePair.Key;
                secRMMEventBaseClass l_secRMMEventBaseClass = l_KeyValuePair.Value;
                // Events whose value list is too short to hold the category column are skipped
                // rather than indexed out of range.
                if (l_DateTimeUniversal >= l_DateTimeUniversalWindowStart && IsEventForChart(l_secRMMEventBaseClass) && l_secRMMEventBaseClass.ListColumValues.Count > l_intColumn)
                {
                    string l_stringCategory = l_secRMMEventBaseClass.ListColumValues[l_intColumn];
                    // Blank categories are neither counted nor kept for the details.
                    if (!string.IsNullOrWhiteSpace(l_stringCategory))
                    {
                        float l_floatCount;
                        l_DictionaryOfCounts.TryGetValue(l_stringCategory, out l_floatCount);
                        l_DictionaryOfCounts[l_stringCategory] = l_floatCount + 1;
                        // Keys come from the provider's dictionary, so each is added at most once.
                        l_DictionaryOfChartEvents.Add(l_KeyValuePair.Key, l_secRMMEventBaseClass);
                    }
                }
            }

            m_DateTimeUniversalOldestRecordUsed = l_DateTimeUniversalWindowStart;
            m_DictionaryOfChartEvents = l_DictionaryOfChartEvents;

            // E.g. three events of user A and one of user B give A = 3 and B = 1.
            List<RemovableMediaDataClass> l_ListOfRemovableMediaDataClass = l_DictionaryOfCounts.Select(l_KeyValuePair => new RemovableMediaDataClass { Category = l_KeyValuePair.Key, Number = l_KeyValuePair.Value }).ToList();
            // A category shown before without events in the window now drops to 0.
            foreach (string l_stringCategory in m_HashSetCategoriesShown)
            {
                if (!l_DictionaryOfCounts.ContainsKey(l_stringCategory))
                {
                    l_ListOfRemovableMediaDataClass.Add(new RemovableMediaDataClass { Category = l_stringCategory, Number = 0 });
                }
            }
            // Merged after the zero entries are added, so a category new in this refresh does not
            // also get a 0.
            m_HashSetCategoriesShown.UnionWith(l_DictionaryOfCounts.Keys);

            return l_ListOfRemovableMediaDataClass;
        }

        private void AddDataToChart(List<RemovableMediaDataClass> ListOfRemovableMediaDataClass_in)
        {
            RemovableMediaViewModel l_RemovableMediaViewModel = RemovableMediaViewModel.Instance;
            // An empty collection is filled in one batch; otherwise each item goes through AddData
            // separately.
            if (m_RangeObservableCollection.Count == 0)
            {
                l_RemovableMediaViewModel.AddDataFromList(m_RangeObservableCollection, ListOfRemovableMediaDataClass_in);
            }
            else
            {
                foreach (RemovableMediaDataClass l_RemovableMediaDataClass in ListOfRemovableMediaDataClass_in)
                {
                    l_RemovableMediaViewModel.AddData(m_RangeObservableCollection, l_RemovableMediaDataClass);
                }
            }
        }

        private void SendDetails()
        {
            // The field is read once so a StopDetails that clears it cannot make the call below
            // run on null.
            RemovableMediaDetails l_RemovableMediaDetails = m_RemovableMediaDetails;
            if (l_RemovableMediaDetails != null)
            {
                l_RemovableMediaDetails.SendData(ObjectSerializer.Serialize(m_DictionaryOfChartEvents));
            }
        }

        /// <summary>
        /// The view model's properties are named after the chart, as CreateChartBase binds them,
        /// e.g. "ChartMessageForRefreshEvents".
        /// </summary>
        private void SetViewModelProperty(string stringPropertyPrefix_in, object objectValue_in)
        {
            // E.g. prefix "ChartProgressBarValueForRefresh" with chart "Users" looks up
            // "ChartProgressBarValueForRefreshUsers"; a name with no such property is ignored.
            PropertyInfo l_PropertyInfo = typeof(RemovableMediaViewModel).GetProperty(stringPropertyPrefix_in + m_ConfigurationData.ChartName);
            if (l_PropertyInfo != null)
            {
                l_PropertyInfo.SetValue(RemovableMediaViewModel.Instance, objectValue_in);
            }
        }

        private bool IsEventForChart(secRMMEventBaseClass secRMMEventBaseClass_in)
        {
            // Only records with instance id 0 are matched by name, read from the Event column with
            // the offset made zero-based; other records are matched by id alone.
            string l_stringEventName = (secRMMEventBaseClass_in.longInstanceId == 0) ? secRMMEventBaseClass_in.ListColumValues[(int)secRMMEventBaseClass.FieldOffset.Event - 1] : null;
            switch (m_ConfigurationData.ChartName)
            {
                case "FailedWrites":
                    return m_HashSetFailedWriteIds.Contains(secRMMEventBaseClass_in.longInstanceId) || m_HashSetFailedWriteNames.Contains(l_stringEventName);
                case "SuccessfulWrites":
                    return secRMMEventBaseClass_in.longInstanceId == m_longSuccessfulWriteId || l_stringEventName == secRMMEventWriteCompleted.m_stringEventName;
                // Any other chart counts every event.
                default:
                    return true;
            }
        }

        /// <summary>
        /// The chart's category: its column of the event (ListColumValues is zero-based, FieldOffset one-based).
        /// </summary>
        private static int GetCategoryColumn(string stringChartName_in)
        {
            secRMMEventBaseClass.FieldOffset l_FieldOffset;
            switch (stringChartName_in)
            {
                case "Computers":
                    l_FieldOffset = secRMMEventBaseClass.FieldOffset.Computer;
                    break;
                case "Devices":
                    l_FieldOffset = secRMMEventBaseClass.FieldOffset.Model;
                    break;
                case "Users":
                // The write charts group by user too.
                case "FailedWrites":
                case "SuccessfulWrites":
                    l_FieldOffset = secRMMEventBaseClass.FieldOffset.User;
                    break;
                default:
                    // Any other chart name groups by the Event column.
                    l_FieldOffset = secRMMEventBaseClass.FieldOffset.Event;
                    break;
            }
            // Turns the one-based offset into a list index, e.g. an offset of 3 gives index 2.
            return (int)l_FieldOffset - 1;
        }

        /// <summary>
        /// A month counts 28 days, as in SetLimitOfDataForDataProvider; None gives 0.
        /// </summary>
        private static double GetSeconds(int intValue_in, string stringUnitOfMeasure_in)
        {
            switch (stringUnitOfMeasure_in)
            {
                case "Seconds":
                    return intValue_in;
                case "Minutes":
                    return intValue_in * 60.0;
                case "Hours":
                    return intValue_in * 60.0 * 60;
                case "Days":
                    return intValue_in * 24.0 * 60 * 60;
                case "Weeks":
                    return intValue_in * 7.0 * 24 * 60 * 60;
                case "Months":
                    // E.g. 1 Month gives 28 × 86400 = 2419200 seconds.
                    return intValue_in * 28.0 * 24 * 60 * 60;
                default:
                    // None, an unknown unit or null gives 0.
                    return 0;
            }
        }

        #endregion Private
    }
}
