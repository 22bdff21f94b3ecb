/*
 * Base class for providers that load removable-media events into a dictionary keyed by creation
 * time and keep the status bar up to date while they do it. GetData holds a lock shared by every
 * provider and brackets the supplied retrieval delegate with StartDataRetrievalMessages and
 * StopDataRetrievalMessages. That delegate is expected to feed each raw record to
 * ProcessEventRecord, which builds the event and passes it to ProcessEventRecord2 to be stored
 * under a unique key. ProcessEventTime then widens the newest and oldest time bounds. The newest
 * bound is static and shared, and GetTimeForQueryWhereClause turns it into the starting time of
 * the next query.
 */
namespace RemovableMediaChartsUserControl
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Management;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using draroTec;

    using secRMMParsing;

    /// <summary>
    /// Subclasses supply the actual query logic through the delegates given to GetData and
    /// TestInternal; this class keeps the collected events, time bounds, tracing and UI status.
    /// </summary>
    public class RemovableMediaDataProviderBaseClass
    {
        /// <summary>
        /// Chart name handed to the connection check in TestInternal.
        /// </summary>
        protected const string m_stringTestChartName = "Test";
        /// <summary>
        /// Static, so GetData, TrimData and ClearData on any provider instance wait for each other,
        /// not just calls on the same instance.
        /// </summary>
        protected static object m_objectLockToDataProvider = new object();

		/// <summary>
		/// Null unless CMTraceWriter.ShouldDebug approved tracing in the constructor; CMTrace then
		/// does nothing and StopDataRetrievalMessages clears the status instead of showing a
		/// summary.
		/// </summary>
		protected CMTraceWriter
			m_CMTraceWriter;

        /// <summary>
        /// Set while ShowError's modal box is open, so another call reaching ShowError during that
        /// time returns without stacking a second box.
        /// </summary>
        private bool m_boolShowingErrorMessage;

        /// <summary>
        /// Set by ImpersonateStart and reset to null by ImpersonateStop.
        /// </summary>
        private RemovableMediaDataProviderImpersonation
            m_RemovableMediaDataProviderImpersonation = null;

        /// <summary>
        /// Replaced with a fresh instance by every StartDataRetrievalMessages call.
        /// </summary>
        protected RemovableMediaDataProviderDataRetrievalMessageThread
            m_RemovableMediaDataProviderDataRetrievalMessageThread = null;

        /// <summary>
        /// Local time taken when retrieval starts; UpdateDataRetrievalMessage subtracts it from
        /// DateTime.Now to get the elapsed seconds.
        /// </summary>
        private DateTime
            m_DateTimeDataRetrievalStartTime;

		private bool
			_boolConnected;

		private int
			_intConnectionAttempts;

		public System.Threading.ManualResetEvent
				m_ManualResetEvent;

        private SettingsDataSource _SettingsDataSource;

		/// <summary>
		/// Updated with latest and oldest records obtained in UTC
		///   this is static so we can record it in the settings file for later startups.
		/// </summary>
		public static DateTime _m_DateTimeUniversalLatestRecordObtained = DateTime.MinValue.AddYears( 2010 ).ToUniversalTime();

        /// <summary>
        /// Per instance, unlike the static newest bound, and starts at the largest DateTime so the
        /// first processed record always compares lower and becomes the oldest.
        /// </summary>
        protected DateTime m_DateTimeUniversalOldestRecordObtained = DateTime.MaxValue.ToUniversalTime();

        protected UInt64
                m_ulongCalledGetSecRMMDataCount;


        /// <summary>
        /// Only read in this class, for the completion status line and the trace lines.
        /// </summary>
        protected int m_intRecordsRetrievedCount;

        /// <summary>
        /// Text shown by ShowError; ClearData empties it.
        /// </summary>
        protected string
            m_stringExceptionMessage = "";

        /// <summary>
        /// Keys are event creation times, bumped by whole milliseconds in ProcessEventRecord2 when
        /// already taken, so several events from the same instant all fit.
        /// </summary>
        protected Dictionary<DateTime, secRMMEventBaseClass>
            _DictionaryOfSecRMMEvents = new Dictionary<DateTime, secRMMEventBaseClass>();

        /// <summary>
        /// Returns false when tracing is off, otherwise whatever the writer reports.
        /// </summary>
        public bool CMTrace(string Message_in, int intLevel_in)
        {
            bool boolReturnCode = false;
            if (m_CMTraceWriter != null)
            {
                boolReturnCode = m_CMTraceWriter.Write(Message_in, intLevel_in);
            }
            return boolReturnCode;
        }

        //
        // Properties
        //
        public bool m_boolConnected
		{
			get
			{
				return _boolConnected;
			}
			set
			{
				_boolConnected = value;
			}
		}
        public int m_intConnectionAttempts
        {
            get
            {
                return _intConnectionAttempts;
            }
            set
            {
                _intConnectionAttempts = value;
            }
        }

        /// <summary>
        /// Set once in the constructor; it prefixes every trace line and is what ShouldDebug checks
        /// to decide whether this provider traces.
        /// </summary>
        public string m_stringRemovableMediaDataProviderName { get; }

        public SettingsDataSource m_SettingsDataSource
        {
            get
            {
                return _SettingsDataSource;
            }
        }
        
		/// <summary>
		/// Updated with latest and oldest records obtained in UTC
		///   this is static so we can record it in the settings file for later startups.
		///   used to reduce the amount of data imported.
		///   this is held in UTC
		/// </summary>
        public static DateTime m_DateTimeUniversalLatestRecordObtained
		{
			get
			{
				return _m_DateTimeUniversalLatestRecordObtained;
			}
			set
			{
				_m_DateTimeUniversalLatestRecordObtained = value;
			}
		}

        public string stringExceptionMessage
        {
            get
            {
                return m_stringExceptionMessage;
            }
        }

        /// <summary>
        /// Hands out the live dictionary rather than a copy, so callers see later additions and
        /// trims.
        /// </summary>
        public Dictionary<DateTime, secRMMEventBaseClass> DictionaryOfSecRMMEvents
        {
            get
            {
                return _DictionaryOfSecRMMEvents;
            }
        }
		//
		// Main constructor
		//
		protected RemovableMediaDataProviderBaseClass(string stringRemovableMediaDataProviderName_in, SettingsDataSource SettingsDataSource_in)
        {
            // Created unsignaled; released in the finalizer.
            this.m_ManualResetEvent = new ManualResetEvent(false);
            this._SettingsDataSource = SettingsDataSource_in;
            this.m_stringRemovableMediaDataProviderName = stringRemovableMediaDataProviderName_in;

            // If demugging - initiate the trace class
            if ( CMTraceWriter.ShouldDebug(SettingsDataSource_in, this.m_stringRemovableMediaDataProviderName ) )
			{
				// initiate the debug tracing class
				m_CMTraceWriter = CMTraceWriter.SetupDebug( stringRemovableMediaDataProviderName_in );
			}
		}

		/// <summary>
		/// Runs only when the garbage collector finalizes the provider, so the event's handle lives
		/// until then.
		/// </summary>
		~RemovableMediaDataProviderBaseClass()
		{
			m_ManualResetEvent.Dispose();
		}

		/// <summary>
		/// return time in the desired format
		/// </summary>
		protected DateTime GetTimeForQueryWhereClauseAsDateTime( enumDateTimeFormat enumDateTimeFormat_in )
		{
			DateTime dateTimeReturnValue;
			// UTC returns the stored value untouched; any other value converts it to local time.
			if (enumDateTimeFormat_in == enumDateTimeFormat.UTC)
			{
				dateTimeReturnValue = RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained;
			}
			else
			{
				dateTimeReturnValue = RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained.ToLocalTime();
			}
			return dateTimeReturnValue;
		}

        /// <summary>
        /// return time in WMI format of UTC
        /// </summary>
        protected string GetDateTimeAsUTC()
        {
			// The date part uses the invariant culture but ToShortTimeString below follows the
			// current culture, so 1 Jan 2011 00:00 comes out as "01/01/2011 12:00 AM" under en-US
			// and "01/01/2011 00:00" under a 24-hour culture.
			String stringDate
				= RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

			return string.Format("{0} {1}", stringDate, RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained.ToShortTimeString());
		}

		/// <summary>
		/// return time in WMI format of local time
		/// </summary>
		protected string GetDateTimeAsLocal()
		{
			// Same layout as GetDateTimeAsUTC but after converting the shared newest time to
			// local; both parts are converted separately from the same value.
			string stringDate
				= RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained.ToLocalTime().ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

			return string.Format("{0} {1}", stringDate, RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained.ToLocalTime().ToShortTimeString());
		}

		/// <summary>
		/// Create WMI format for time in query: where clause: DateTimeEvents > 20150907000000.000000-300
		/// </summary>
		protected string GetTimeForQueryWhereClause(enumDateTimeFormat enumDateTimeFormat_in)
        {
            string
                stringDateTime = null;

            // Only UTC and Local are handled; any other value cast to the enum leaves the result
            // null.
            if (enumDateTimeFormat_in == enumDateTimeFormat.UTC)
            {
                stringDateTime = GetDateTimeAsUTC();
            }
            else if (enumDateTimeFormat_in == enumDateTimeFormat.Local)
            {
                stringDateTime = GetDateTimeAsLocal();
            }

            string
                stringMessage
                    = null;

            // The trace line always carries both renderings, whichever one was requested, to make
            // time-zone mismatches visible.
            stringMessage
                        = string.Format("{0}: GetTimeForQueryWhereClause: format requested as {1}, UTC: {2} Local: {3}",
                            m_stringRemovableMediaDataProviderName,
                            enumDateTimeFormat_in == enumDateTimeFormat.UTC ? "UTC" : "Local",
                            GetDateTimeAsUTC(),
                            GetDateTimeAsLocal());

            Trace.WriteLine(stringMessage);

            CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);

			return stringDateTime;
        }

        /// <summary>
        /// Deterimine if this is are newest or oldest dates and update accordlingly.
        /// </summary>
        protected void ProcessEventTime(DateTime DateTime_in, enumDateTimeFormat enumDateTimeFormat_in)
        {
            DateTime
                DateTimeUniversal;

            string
                stringMessage
                        = null;

            // Convert to universal if not already
            if (enumDateTimeFormat_in == enumDateTimeFormat.UTC)
            {
                // Caller states the value is already UTC, so it is used as given.
                DateTimeUniversal = DateTime_in;
            }
            else
            {
                // Local input is shifted to UTC so both bounds are kept in one zone.
                DateTimeUniversal = DateTime_in.ToUniversalTime();
            }

            // Check to see if this entry is within range of the oldest or newest records
            //  read in thus far
            // indicate if this record is the newest or oldest in this session

            int intCountLatestOldest
                    = 0;

            // DateTime comparison looks only at ticks and ignores Kind, which is why the input is
            // converted to UTC above. Moving this static bound changes the query start time for
            // every provider, not just this one.
            if (DateTimeUniversal > m_DateTimeUniversalLatestRecordObtained)
            {
                stringMessage
                            = string.Format("{0}: ProcessEventTime: UniversalLatestRecordObtained updating to {1} from {2}, format in {3}",
                                m_stringRemovableMediaDataProviderName,
                                DateTimeUniversal,
                                m_DateTimeUniversalLatestRecordObtained,
                                enumDateTimeFormat_in == enumDateTimeFormat.UTC ? "UTC" : "Local");

                Trace.WriteLine(stringMessage);

                CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);

                m_DateTimeUniversalLatestRecordObtained = DateTimeUniversal;

                intCountLatestOldest = 1;
            }

            // A single record can move both bounds: the first record after ClearData is later than
            // the 2011 start and earlier than the maximum, so both branches run.
            if (DateTimeUniversal < m_DateTimeUniversalOldestRecordObtained)
            {
                stringMessage
                        = string.Format("{0}: ProcessEventTime: UniversalOldestRecordObtained updating to {1} from {2}, format in {3} ",
                            m_stringRemovableMediaDataProviderName,
                            DateTimeUniversal,
                            m_DateTimeUniversalOldestRecordObtained,
                            enumDateTimeFormat_in == enumDateTimeFormat.UTC ? "UTC" : "Local");

                Trace.WriteLine(stringMessage);

                CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);

                m_DateTimeUniversalOldestRecordObtained = DateTimeUniversal;

                intCountLatestOldest = 2;
            }

            // Zero only when neither bound moved; the 1 and 2 values are otherwise not
            // distinguished.
            if (intCountLatestOldest == 0)
            {
                stringMessage
                        = string.Format("{0}: ProcessEventTime: NO CHANGE for {1}, UniversalLatestRecordObtained {2}, UniversalOldestRecordObtained: {3} , format in as {4} ",
                            m_stringRemovableMediaDataProviderName,
                            DateTimeUniversal,
                            m_DateTimeUniversalLatestRecordObtained,
                            m_DateTimeUniversalOldestRecordObtained,
                            enumDateTimeFormat_in == enumDateTimeFormat.UTC ? "UTC" : "Local");

                Trace.WriteLine(stringMessage);

                CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);
            }
        }

		/// <summary>
		/// Update the list of events with the results of a query
		/// There are informational columns to display in the UI:
		///    	Detailed Event : removable media
		///    	DateTime stamp : date and time of the event
		///    	Computer name  : reporting computer
		///    	Userid         : user id
		///
		/// This function reqformats this information to:
		///    ListColumValues[0] = "ID"; // event log id 20079 for storage, 20072 for removables
		///    ListColumValues[1] = "ETP"; //event log type not used in UI
		///    ListColumValues[2] = "DTG"; datetim i ss.dddd (interval)
		///    ListColumValues[3] = "CPU"; computer name
		///    ListColumValues[4] = "UID"; user id
		/// </summary>
		/// <param name="stringChartName_in"></param>
		/// <param name="longId_in">event log source id</param>
		/// <param name="DateTimeCreated_in">datetime of the event</param>
		/// <param name="stringMachineName_in">which machine reported this event</param>
		/// <param name="stringMessage_in">event log message</param>
		/// <param name="enumDateTimeFormat_in">convert dates/times to desired UTC or local</param>
		protected int ProcessEventRecord(string stringChartName_in, Int64 longId_in, DateTime DateTimeCreated_in, string stringMachineName_in, string stringMessage_in, enumDateTimeFormat enumDateTimeFormat_in)
        {
            int
                    intReturnCode
                            = 0;
 
            secRMMEventBaseClass
                    secRMMEventBaseClassNew
                            = null;

            string
                    stringMessage
                            = null;

            // Process the event information
            try
            {
                    // Create the event record
                    //   This will create mutiple events that contain diffrent sets of information.
                    secRMMEventBaseClassNew
                            = secRMMEventBaseClass.CreateEventRecord(
                                    longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);

                // A null from CreateEventRecord is only traced as a warning and the method still
                // returns 0.
                if ( secRMMEventBaseClassNew != null )
                {
                    intReturnCode = ProcessEventRecord2(stringChartName_in, DateTimeCreated_in, secRMMEventBaseClassNew, enumDateTimeFormat_in);
                }
                else
                {
                    stringMessage
                                = string.Format( "{0}: ProcessEventRecord: WARNING: secRMMEventBaseClass.CreateEventRecord failed.", m_stringRemovableMediaDataProviderName );

                    Trace.WriteLine(stringMessage);

                    CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO_WARNING);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or storing the event returns -1 and is traced as an
                // error.
                string stringMessageBox
                        = string.Format("{0}: ProcessEventRecord: Exception:\n{1}\nEvent Id: {2}, DateTimeCreated: {3}, MachineName: {4}",
                            m_stringRemovableMediaDataProviderName,
                            ex.Message,
                            longId_in,
                            DateTimeCreated_in,
                            stringMachineName_in);

                intReturnCode = -1;

                Trace.WriteLine(stringMessageBox);

                CMTrace(stringMessageBox, (int)CMTraceWriter.enumTrace.INFO_ERROR);

                // show the message if the key is not available
                if ( ! ex.Message.Contains( "An item with the same key has already been added" ) )
                {
                    // Modal box shown on the thread running the retrieval, so processing pauses
                    // until the user dismisses it; duplicate-key failures are only traced.
                    System.Windows.MessageBox.Show( stringMessageBox );
                }



            }

            return intReturnCode;
        }

        /// <summary>
        /// Add the provider specific event into the internal container.
        /// </summary>
        protected int ProcessEventRecord2(string stringChartName_in, DateTime DateTimeCreated_in, secRMMEventBaseClass secRMMEventBaseClass_in, enumDateTimeFormat enumDateTimeFormat_in)
        {
            // This method always returns 0; failures surface as exceptions caught by
            // ProcessEventRecord.
            int
                intReturnCode
                        = 0;

            int
                i = 2;

            String
                stringKey
                        = DateTimeCreated_in.ToString("yyyyMMddHHmmssFFF") + secRMMEventBaseClass_in.ListColumValues[i];

            // Give thism a unique key, don't waste a bunch of time on exception processing if it is dup
			DateTime
				DateTimeCreatedUnique = DateTimeCreated_in;

			// Probes forward one millisecond at a time until the key is free. Example: three
			// events all stamped 10:00:00.000 land at .000, .001 and .002, and a later real event
			// at .001 then moves to .003.
			while ( _DictionaryOfSecRMMEvents.ContainsKey( DateTimeCreatedUnique ) )
			{
				DateTimeCreatedUnique = DateTimeCreatedUnique.AddMilliseconds( 1 );
			}
            _DictionaryOfSecRMMEvents.Add( DateTimeCreatedUnique, secRMMEventBaseClass_in );

            // Refreshes the status bar once per stored record, showing the current dictionary
            // size.
            UpdateDataRetrievalMessage(stringChartName_in, "processing");

            // The adjusted key, not the original creation time, updates the bounds, so bounds can
            // sit a few milliseconds past the real event time.
            ProcessEventTime( DateTimeCreatedUnique, enumDateTimeFormat_in);

            return intReturnCode;
        }

		/// <summary>
		/// trim the collection to specific dates
		/// </summary>
		public void TrimData(DateTime DateTimeTrimFrom_in)
		{

			// Count is read before the lock is taken.
			string
					stringMessage
							= string.Format("{0}: TrimData: count of events before={1}", this.m_stringRemovableMediaDataProviderName, _DictionaryOfSecRMMEvents.Count() );
			Trace.WriteLine(stringMessage);
			CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);

			try
			{
				// UPDATE DATA GUARDING CODE
				lock (m_objectLockToDataProvider)
				{

					// Keys strictly older than the cutoff are copied to an array first, because
					// removing entries while enumerating the dictionary itself would throw; a key
					// equal to the cutoff is kept.
					foreach (DateTime
							dateTime
							in
							(
									from
											x
											in
											_DictionaryOfSecRMMEvents
									where
											x.Key < DateTimeTrimFrom_in
									select
											x.Key
							).ToArray()
					)
					{
						string junk = dateTime.ToLongDateString() + _DictionaryOfSecRMMEvents[dateTime].ListColumValues[3];
						_DictionaryOfSecRMMEvents.Remove(dateTime);
					}
				}
			}
			catch (Exception ex)
			{

				// Failures are only traced and entries already removed stay removed. Neither time
				// bound is adjusted by trimming.
				string
					stringMessageBox = string.Format("{0}: TrimData: Exception:\n{1}",
							this.m_stringRemovableMediaDataProviderName,
							ex.Message);

				Trace.WriteLine(stringMessageBox);
				CMTrace(stringMessageBox, (int)CMTraceWriter.enumTrace.INFO_ERROR);

			}

			stringMessage
					= string.Format("{0}: TrimData: count of events after={1}", this.m_stringRemovableMediaDataProviderName, _DictionaryOfSecRMMEvents.Count() );
			Trace.WriteLine(stringMessage);
			CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);

		}

		/// <summary>
		/// clear the collection for any reason
		/// </summary>
		public void ClearData()
        {
            // Takes the shared lock so clearing cannot interleave with a GetData on any provider.
            lock (m_objectLockToDataProvider)
            {
                // Because the newest bound is static, clearing one provider resets the next query
                // start for all of them to 1 Jan 2011 (year 1 plus 2010 years) before UTC
                // conversion; the oldest bound goes back to the maximum.
                _DictionaryOfSecRMMEvents.Clear();
                // Record where we are in time
                m_DateTimeUniversalLatestRecordObtained = DateTime.MinValue.AddYears( 2010 ).ToUniversalTime();
                m_DateTimeUniversalOldestRecordObtained = DateTime.MaxValue.ToUniversalTime();

                m_stringExceptionMessage = "";
            }
        }

        /// <summary>
        /// Entry point for a retrieval pass: the delegate receives the chart name and call count
        /// and does the querying; its return value is not used here.
        /// </summary>
        public virtual void GetData(
            Func<string, UInt64, Int32> GetData_in,
            string stringChartName_in,
            UInt64 ulongCalledGetSecRMMDataCount_in)
        {
			// The whole pass, including the status-thread start and stop, runs inside the lock
			// shared by all providers, so passes never overlap.
			lock (m_objectLockToDataProvider)
			{
				StartDataRetrievalMessages(stringChartName_in);
                GetData_in(stringChartName_in, ulongCalledGetSecRMMDataCount_in);
                StopDataRetrievalMessages(stringChartName_in);
            }
        }

		/// <summary>
		/// Check connectivity of data provider with a test query
		/// </summary>
		public bool TestInternal(Func<string, bool> CheckConnection_in)
        {
            bool
                    boolReturnCode
                            = false;
            try
            {
                // Set to waiting

                    MouseWait();

                // The check runs on its own thread, and Join blocks the caller until it finishes,
                // which also makes the lambda's write to boolReturnCode visible once Join returns.
                Thread thread1 = new Thread(() =>
                {
                    // CHECK CONNECTION
                    boolReturnCode = CheckConnection_in(m_stringTestChartName);
                });
                
                thread1.Start();
                thread1.Join();
            }
            finally
            {
                // Set mouse cursor back to normal
                MouseNormal();
            }

            return boolReturnCode;
        }

        /// <summary>
        /// Invoke waits until the UI thread has set the wait cursor, so it is in place before the
        /// check starts.
        /// </summary>
        protected void MouseWait()
        {
            System.Action action = delegate ()
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            };
            System.Windows.Application.Current.Dispatcher.Invoke(action);

        }

        /// <summary>
        /// BeginInvoke only queues the reset and returns at once; the cursor changes when the UI
        /// thread next processes its queue.
        /// </summary>
        protected void MouseNormal()
        { 
            System.Action action = delegate ()
            {
                Mouse.OverrideCursor = null;
            };
            System.Windows.Application.Current.Dispatcher.BeginInvoke(action);
        }

        protected void StartDataRetrievalMessages(string stringChartName_in)
        {
            // Shows where this pass begins: the shared newest record time in local time.
            RemovableMediaViewModel.Instance.UserControlStatusMessage
                = string.Format("Chart {0}: Getting data from {1}",
                        stringChartName_in,
                        m_DateTimeUniversalLatestRecordObtained.ToLocalTime());

            m_DateTimeDataRetrievalStartTime
                            = DateTime.Now;

            GetSecRMMDataTrace(stringChartName_in, "START");

            // start retreival status messages
            if ( m_RemovableMediaDataProviderDataRetrievalMessageThread != null )
            {
                m_RemovableMediaDataProviderDataRetrievalMessageThread = null;
            }

            // Each pass gets a new message thread that calls UpdateDataRetrievalMessage about once
            // a second with "retrieving".
            m_RemovableMediaDataProviderDataRetrievalMessageThread
                            = new RemovableMediaDataProviderDataRetrievalMessageThread(
                                UpdateDataRetrievalMessage,
                                stringChartName_in);

            m_RemovableMediaDataProviderDataRetrievalMessageThread.StartThread();
        }

        protected void StopDataRetrievalMessages(string stringChartName_in)
        {
            // Only requests cancellation; the worker notices on its next loop, within about a
            // second.
            CancelDataRetrievalThread();

            // With tracing off the status is cleared; with tracing on a summary including the next
            // start time is left visible.
            if (m_CMTraceWriter == null)
            {
                RemovableMediaViewModel.Instance.UserControlStatusMessage = "";
            }
            else
            {
                RemovableMediaViewModel.Instance.UserControlStatusMessage
                            = string.Format("Chart {0}: Data retrieval completed with {1} records. Next retrieval starts from {2} local time.",
                                    stringChartName_in,
                                    m_intRecordsRetrievedCount,
                                    m_DateTimeUniversalLatestRecordObtained.ToLocalTime());
            }

            // "END  " is padded to the width of "START" so the two trace lines line up.
            GetSecRMMDataTrace(stringChartName_in, "END  ");
}

        /// <summary>
        /// Called per stored record with "processing" and per worker tick with "retrieving".
        /// Elapsed seconds are truncated: a start at 10:00:00 and a call at 10:00:07.9 shows 7. The
        /// count is the total dictionary size, including earlier passes unless cleared. The int
        /// return only satisfies the delegate type.
        /// </summary>
        protected int UpdateDataRetrievalMessage(string stringChartName_in, string stringStepInWorkflow_in)
        {
            DateTime
                    DateTimeNow
                            = DateTime.Now;

            TimeSpan
                    TimeSpan
                            = DateTimeNow.Subtract(m_DateTimeDataRetrievalStartTime);

            string
                    stringDisplayMessage
                            = string.Format("Chart {0}: {1} data from {2}: {3}, elapsed time (seconds): {4}",
                                    stringChartName_in,
                                    stringStepInWorkflow_in,
                                    m_DateTimeUniversalLatestRecordObtained.ToLocalTime(),
                                    this._DictionaryOfSecRMMEvents.Count,
                                    (int)TimeSpan.TotalSeconds);

            RemovableMediaViewModel.Instance.UserControlStatusMessage = stringDisplayMessage;

            Trace.WriteLine(stringDisplayMessage);

            CMTrace(stringDisplayMessage, (int)CMTraceWriter.enumTrace.INFO);
            
            return 0;
        }

        protected void CancelDataRetrievalThread()
        {
            // Guard covers calls made before any pass has started.
            if (m_RemovableMediaDataProviderDataRetrievalMessageThread != null)
            {
                m_RemovableMediaDataProviderDataRetrievalMessageThread.CancelThread();
            }
        }

        /// <summary>
        /// trace the latest record time, time zone offset and collection size
        /// </summary>
        protected void GetSecRMMDataTrace(string stringChartName_in, string stringState_in)
        {
            // Offset of the local zone at the current moment, so it reflects daylight saving as of
            // now rather than as of the record time.
            TimeSpan
                    timeSpan
                            = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

            string
                    stringMessage
							= string.Format("{0}: {1}: {2}: LatestRecordObtained: UTC: {3} {4} Local: {5} {6}, UTC Offset={7} Collection sizes: {8} Records retrieved: {9}",
									this.m_stringRemovableMediaDataProviderName,
									stringChartName_in,
									stringState_in,
									m_DateTimeUniversalLatestRecordObtained.ToShortDateString(),
									m_DateTimeUniversalLatestRecordObtained.ToShortTimeString(),
									m_DateTimeUniversalLatestRecordObtained.ToLocalTime().ToShortDateString(),
									m_DateTimeUniversalLatestRecordObtained.ToLocalTime().ToShortTimeString(),
									timeSpan,
									_DictionaryOfSecRMMEvents.Count,
									m_intRecordsRetrievedCount);

            Trace.WriteLine(stringMessage);

            CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);
        }

		/// <summary>
		/// Can we impersonate this user and obtain event log access / security audit access?
		/// Must exit current imperssion
		/// Impersonate is a resource call - stop immediately.
		/// </summary>
		protected bool CanImpersonate(string stringCurrentSecRMMDataSourceComputerUserId_in, string stringCurrentSecRMMDataSourceComputerPassword_in)
        {
            // Starts and immediately ends impersonation, so the result only says whether these
            // credentials could be used.
            bool boolReturnCode = ImpersonateStart(
                stringCurrentSecRMMDataSourceComputerUserId_in,
                stringCurrentSecRMMDataSourceComputerPassword_in);
            ImpersonateStop();

            return boolReturnCode;
        }

		/// <summary>
		/// Impersonate specific user.
		///	 used if reading data from non-local context
		/// </summary>
		protected bool ImpersonateStart(string stringCurrentSecRMMDataSourceComputerUserId_in, string stringCurrentSecRMMDataSourceComputerPassword_in)
        {
            //
            // Create a new instance object of the class impersonate
            //
            m_RemovableMediaDataProviderImpersonation = new RemovableMediaDataProviderImpersonation(
                stringCurrentSecRMMDataSourceComputerUserId_in,
                stringCurrentSecRMMDataSourceComputerPassword_in,
                m_CMTraceWriter);

            // The trace writer is handed on so impersonation can log through the same channel.
            bool boolReturnCode
                = m_RemovableMediaDataProviderImpersonation.Impersonate();

            // On failure the object is stopped and released at once, leaving no half-started
            // impersonation behind.
            if (!boolReturnCode)
            {
                ImpersonateStop();
            }

            return boolReturnCode;
        }

        /// <summary>
        /// Stop impersonating a user.
        /// Only valid if m_RemovableMediaDataProviderImpersonation is in context.
        /// </summary>
        protected bool ImpersonateStop()
        {
            // Returns false when nothing is being impersonated.
            bool boolReturnCode = false;
            if (m_RemovableMediaDataProviderImpersonation != null)
            {
                boolReturnCode = m_RemovableMediaDataProviderImpersonation.StopImpersonation();
                // Nulled after stopping so a repeated ImpersonateStop is a harmless false.
                m_RemovableMediaDataProviderImpersonation = null;
            }

            return boolReturnCode;
        }

        protected void ShowError()
        {
            if (m_boolShowingErrorMessage == false)
            {
                m_boolShowingErrorMessage = true;

                MessageBox.Show(m_stringExceptionMessage,
                    RemovableMediaViewModel.m_stringTitleBase,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                m_boolShowingErrorMessage = false;
            }
        }

        /// <summary>
        /// Tells the time helpers whether a value is passed in or wanted out as UTC or as local
        /// time.
        /// </summary>
        public enum enumDateTimeFormat
        {
            UTC,
            Local
        }
    }
}
