using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using System.Windows;


using System.Diagnostics;

using System.Management;
using System.Diagnostics.Eventing.Reader;
using System.Security;

using RemovableMediaChartsUserControl;

namespace secRMMRemovableMediaDashboard
{
    /// <summary>
    /// Reads the product's events from the Windows event log of a local or remote computer, or from
    /// archive files, and passes each one to ProcessEventRecord. Reading falls back from
    /// EventLogReader to the EventLog class and then to WMI Win32_NTLogEvent.
    /// </summary>
    public class RemovableMediaDataProviderEventLog : RemovableMediaDataProviderBaseClass, RemovableMediaDataProviderInterface
    {
        /// <summary>
        /// Holds the name of the API that last succeeded. It is cleared on each GetSecRMMEventLog
        /// call and included in error messages, so an empty value there means the failure came
        /// before any API read.
        /// </summary>
        private String m_stringAPIUsed = "";

        // remote computer we are connecting to
        private String m_stringCurrentSecRMMDataSourceComputerName = m_stringLocalComputerName;
        public String stringCurrentSecRMMDataSourceComputerName
        { get { return m_stringCurrentSecRMMDataSourceComputerName; } set { m_stringCurrentSecRMMDataSourceComputerName = value; } }

        // userid connect to remote computer with
        private String m_stringCurrentSecRMMDataSourceComputerUserId = "";
        public String stringCurrentSecRMMDataSourceComputerUserId
        { get { return m_stringCurrentSecRMMDataSourceComputerUserId; } set { m_stringCurrentSecRMMDataSourceComputerUserId = value; } }

        // password connect to remote computer with
        private String m_stringCurrentSecRMMDataSourceComputerPassword = "";
        public String stringCurrentSecRMMDataSourceComputerPassword
        { get { return m_stringCurrentSecRMMDataSourceComputerPassword; } set { m_stringCurrentSecRMMDataSourceComputerPassword = value; } }

        private String m_stringEventLogName = "";
        public String stringEventLogName
        { get { return m_stringEventLogName; } set { m_stringEventLogName = value; } }

        /// <summary>
        /// Only this literal and "." count as local. Any other value, including this computer's own
        /// name, takes the remote paths.
        /// </summary>
        public const String m_stringLocalComputerName = "localhost";

        // for single secRMM log the service won't archive, but for other logs there will multiple files
        private System.Collections.SortedList m_SortedListArchiveFiles = null;
        /// <summary>
        /// When this is not null, reads go through each file listed as a key here instead of
        /// through stringEventLogName. Keys are read in the list's sort order.
        /// </summary>
        public System.Collections.SortedList SortedListArchiveFiles
        { get { return m_SortedListArchiveFiles; } set { m_SortedListArchiveFiles = value; } }

        private const String m_stringRemovableMediaDataProviderEventLog = "RemovableMediaDataProviderEventLog.";
        /// <summary>
        /// Only this log name is ever tried with the EventLog and WMI fallbacks. secRMMCentral and
        /// file paths rely on EventLogReader alone.
        /// </summary>
        private const String m_stringEventLogNameSingle = "secRMM";
        private const String m_stringEventLogNameMultiple = "secRMMCentral";

        // set to data source object
        public RemovableMediaDataProviderEventLog(SettingsDataSource SettingsDataSource_in)
            : base(m_stringRemovableMediaDataProviderEventLog, SettingsDataSource_in)
        {
            // assume we're never connecting to ourselves, which is set default above
            stringCurrentSecRMMDataSourceComputerName = m_SettingsDataSource.ConnectionValue1;
            stringEventLogName = m_SettingsDataSource.ConnectionValue2;

            // An empty user id selects the caller's own credentials in every read path.
            stringCurrentSecRMMDataSourceComputerUserId = m_SettingsDataSource.AuthenticationValue1;
            stringCurrentSecRMMDataSourceComputerPassword = m_SettingsDataSource.AuthenticationValue2;
        }

        // we can connect to remote machine via WMI if we are admin
        private Boolean CheckConnection(String stringChartName_in)
        {
            // A connection is probed only until one succeeds; after that the flag short-circuits.
            // Each probe passes false for processing, so only the first record is touched, and
            // each probe counts as one attempt.
            if (!m_boolConnected)
            {
                // try to get an event handle, if successful then we are connected
                m_boolConnected = GetSecRMMEventLog(stringChartName_in, false, false);
                ++m_intConnectionAttempts;

                // let calling thread know that the thread tried to connect - success or fail
                m_ManualResetEvent.Set();
            }

            return (m_boolConnected);
        }

        #region "Used to get metro charts data"

        // called by RemovableMediaChartsUserControl.xaml.cs into this class
        public void GetSecRMMData(String stringChartName_in, ulong ulongCalledGetSecRMMDataCount_in)
        {
            // GetData in the base class drives GetSecRMMDataInternal; this method only supplies
            // the callback.
            GetData(GetSecRMMDataInternal, stringChartName_in, ulongCalledGetSecRMMDataCount_in);
        }

        /// called from RemovableMediaDataProviderBaseClass GetData()
        private int GetSecRMMDataInternal(String stringChartName_in, ulong ulongCalledGetSecRMMDataCount_in)
        {
            int intRecordsProcessed = 0;

            // if not connected then punt - can't do anything
            CheckConnection(stringChartName_in);

            // When no connection exists, no read is attempted and nothing is processed.
            if (m_boolConnected)
            {
                // get the events; those processed are the ones added to the collection
                intRecordsProcessed = _DictionaryOfSecRMMEvents.Count;
                GetSecRMMEventLog(stringChartName_in, true, false);
                intRecordsProcessed = _DictionaryOfSecRMMEvents.Count - intRecordsProcessed;
            }

            // return the number of records processed to caller
            return (intRecordsProcessed);
        }
        #endregion // used to get metro charts data

        #region "GetEventLog"

        /// <summary>
        /// Returns true if any API could read the log. With boolProcessData_in false, each API
        /// only opens the log and reads at most one record, which is how connection probes work.
        /// </summary>
        public Boolean GetSecRMMEventLog(String stringChartName_in, Boolean boolProcessData_in, Boolean boolSuppressErrors_in)
        {
            Boolean boolSuccess = false;

            // Error text accumulates within a call, so both fields are reset before the first API
            // is tried.
            m_stringExceptionMessage = "";
            m_stringAPIUsed = "";

            // try the .net 4.0 objects - should work for XP thru Win2008R2
            boolSuccess = GetSecRMMEventLogStaticNewAPI(stringChartName_in, boolProcessData_in, boolSuppressErrors_in);

            //  .net 2 0 should work for XP
            if ((!boolSuccess) && (stringEventLogName == m_stringEventLogNameSingle))
            {
                // EventLog and WMI can only name a log, not a file or the central log, so these
                // fallbacks run only for the single secRMM log.
                boolSuccess = GetSecRMMEventLogStaticOldAPI(stringChartName_in, boolProcessData_in, boolSuppressErrors_in);

                // use WMI, should just work for XP and Win7 , and fail for earlier using .Net 2.0 - no .net 4.0 for XP
                if (!boolSuccess)
                {
                    // sql and odbc kinda syntax
                    String stringWQLQuery = GetQueryWMI();

                    boolSuccess = GetSecRMMEventLogStaticUsingWMI(stringChartName_in, boolProcessData_in, boolSuppressErrors_in, stringWQLQuery);
                }
            }

            // The error dialog appears only when the read failed, a message was recorded and
            // errors are not suppressed. Every other outcome sets m_boolConnected.
            if ((!boolSuccess) && (m_stringExceptionMessage.Length > 0) && ((boolSuppressErrors_in == false)))
            {
                // something is wrong, let user know
                ShowError();
            }
            else
            {
                // all is well, we are connected to something
                m_boolConnected = true;
            }

            return (boolSuccess);
        }

        // had to break out of WMI WQL query format to ial out time instance
        private String GetQueryNewAPI()
        {
            // Builds an XPath filter on TimeCreated/@SystemTime. The literal "00" pads the seven
            // fraction digits to nine, so .1234567 becomes .123456700, and K appends "Z" for a UTC
            // value or an offset for a local one. The comparison is strictly greater than, so the
            // last record already obtained is not read again.
            String stringTimeGeneratedSearchValue = RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained.ToString("yyyy-MM-ddTHH:mm:ss.fffffff00K", CultureInfo.InvariantCulture);
            String stringQuery = String.Format("*[System/TimeCreated/@SystemTime > '{0}']", stringTimeGeneratedSearchValue);

            return (stringQuery);
        }

        /// <summary>
        /// WMI compares TimeGenerated as a DMTF datetime string (yyyymmddHHMMSS.mmmmmm plus a UTC
        /// offset in minutes), so the same cutoff is converted to that form.
        /// </summary>
        private String GetQueryWMI()
        {
            // had to break out of WMI WQL query format to ial out time instance
            String stringTimeGeneratedSearchValue = ManagementDateTimeConverter.ToDmtfDateTime(RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained);

            // escape the log name so it can't break out of the WQL string literal
            String stringEventLogNameEscaped = (m_stringEventLogName ?? "").Replace("\\", "\\\\").Replace("'", "\\'");

            // Backslashes are doubled before quotes are escaped. The reverse order would double
            // the backslash added for each quote. For example, a'b becomes a\'b and a\b becomes
            // a\\b.
            return (String.Format("SELECT * FROM Win32_NTLogEvent WHERE Logfile = '{0}' AND TimeGenerated > '{1}'", stringEventLogNameEscaped, stringTimeGeneratedSearchValue));
        }

        /// <summary>
        /// Returns null for the local computer, which leaves queries on the default local session.
        /// Also returns null if construction throws; the error is logged, and shown unless
        /// suppressed.
        /// </summary>
        public EventLogSession GetEventLogSession(Boolean boolSuppressErrors_in)
        {
            EventLogSession thisEventLogSession = null;

            try
            {
                if ((m_stringCurrentSecRMMDataSourceComputerName != m_stringLocalComputerName) && (m_stringCurrentSecRMMDataSourceComputerName != "."))
                {
                    // if we aren't using explicit user credentials with remote call then just use the session constructor with remote server as connection string
                    if (m_stringCurrentSecRMMDataSourceComputerUserId.Length == 0)
                    {
                        // With no user id, the session uses the caller's own credentials.
                        thisEventLogSession = new EventLogSession(m_stringCurrentSecRMMDataSourceComputerName);
                    }
                    // if we are using explicit user credentials with remote call then use other constructor providing other credentials
                    else
                    {
                        String stringDomain = null;
                        String stringUser = null;

                        // split out the domain\\user parts 
                        if (m_stringCurrentSecRMMDataSourceComputerUserId.IndexOf("\\") != -1)
                        {
                            String[] stringaSplit = m_stringCurrentSecRMMDataSourceComputerUserId.Split('\\');
                            stringDomain = stringaSplit[0];
                            stringUser = stringaSplit[1];
                        }
                        else
                        {
                            // there is no domain specified, try to use the current computer
                            stringDomain = "";
                            stringUser = m_stringCurrentSecRMMDataSourceComputerUserId;
                        }

                        // The SecureString is built here and disposed right after the session
                        // constructor returns.
                        SecureString password = GetPassword();
                        // construct the EventLogSession object around windows event subsystem as main object in the app
                        thisEventLogSession = new EventLogSession(m_stringCurrentSecRMMDataSourceComputerName, stringDomain, stringUser, password, SessionAuthentication.Negotiate);

                        password.Dispose();
                    }
                }
            }
            catch (System.Exception Exception_in)
            {
                String stringMessage = String.Format("{0}: GetEventLogSession: Error: {1}", m_stringRemovableMediaDataProviderName, Exception_in);
                System.Diagnostics.Trace.WriteLine(stringMessage);
                CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);

                if (boolSuppressErrors_in == false)
                {
                    m_stringExceptionMessage = "GetEventLogSession\n" + Exception_in.Message;
                    ShowError();
                }
            }

            return (thisEventLogSession);
        }

        //   .Net Framework (3.5 or 4.0)
        //   General
        //   Provides the public API for managing Windows Event Logs.
        private Boolean GetSecRMMEventLogStaticNewAPI(String stringChartName_in, Boolean boolProcessData_in, Boolean boolSuppressErrors_in)
        {
            // Reads the named product log as a channel, any other name as a file path, or every
            // archive file when SortedListArchiveFiles is set. Exceptions are appended to
            // m_stringExceptionMessage rather than replacing it.
            Boolean boolEvents = false;

            try
            {
                EventLogSession thisEventLogSession = GetEventLogSession(boolSuppressErrors_in);

                String stringQuery = GetQueryNewAPI();

                EventLogQuery thisEventLogQuery = null;

                if (SortedListArchiveFiles == null)
                {
                    // if different log another than the actual secRMM log name then pass the private path to the log file
                    if ((m_stringEventLogName == m_stringEventLogNameSingle) || (m_stringEventLogName == m_stringEventLogNameMultiple))
                    {
                        // Both product log names are channel names; anything else in
                        // stringEventLogName is opened as a file path.
                        thisEventLogQuery = new EventLogQuery(m_stringEventLogName, PathType.LogName, stringQuery);
                    }
                    else if (m_stringEventLogName != null)
                    {
                        thisEventLogQuery = new EventLogQuery(m_stringEventLogName, PathType.FilePath, stringQuery);
                    }

                    // A null session leaves the query on the local computer.
                    if (thisEventLogSession != null)
                    {
                        thisEventLogQuery.Session = thisEventLogSession;
                    }
                    ulong ullongRecordCount = 0;
                    // A single log starts its record count at zero.
                    boolEvents = GetSecRMMEventLogStaticNewAPI2(stringChartName_in, boolProcessData_in, boolSuppressErrors_in, thisEventLogQuery, 0, out ullongRecordCount);
                }
                else // single secRMM log will not archive, but for other logs there will multiple files
                {
                    boolEvents = GetSecRMMEventMultipleArchives(stringChartName_in, boolProcessData_in, boolSuppressErrors_in);
                }
            }
            catch (EventLogNotFoundException EventLogNotFoundException_in)
            {
                m_stringExceptionMessage = m_stringExceptionMessage + "EventLogQuery API(.Net4.0) EventLogNotFoundException" + "\n" + EventLogNotFoundException_in.Message + "\n";
            }
            catch (EventLogException EventLogException_in)
            {
                m_stringExceptionMessage = m_stringExceptionMessage + "EventLogQuery API(.Net4.0) EventLogException" + "\n" + EventLogException_in.Message + "\n";
            }
            catch (System.Exception Exception_in)
            {
                m_stringExceptionMessage = m_stringExceptionMessage + "EventLogQuery API(.Net4.0) Exception" + "\n" + Exception_in.Message + "\n";
            }

            // The error is logged and shown whenever any message was recorded during this call,
            // including one left by GetEventLogSession.
            if (!String.IsNullOrEmpty(m_stringExceptionMessage))
            {
                String stringMessage = String.Format("{0}: GetSecRMMEventLogStaticNewAPI: Error: {1}", m_stringRemovableMediaDataProviderName, m_stringExceptionMessage);
                System.Diagnostics.Trace.WriteLine(stringMessage);
                CMTrace(stringMessage, (int)CMTraceWriter.enumTrace.INFO);

                ShowError();
            }
            return (boolEvents);
        }

        /// <summary>
        /// Reads every event the query yields. ulongRecordCounter_in lets several archive files
        /// share one running count, which is returned even when an exception ends the read. Returns
        /// true once the reader opens and the first read does not throw, even when no events match.
        /// </summary>
        private Boolean GetSecRMMEventLogStaticNewAPI2(String stringChartName_in, Boolean boolProcessData_in, Boolean boolSuppressErrors_in, EventLogQuery EventLogQuery_in, ulong ulongRecordCounter_in, out ulong ulongRecordsProcessed_out)
        {
            Boolean boolEvents = false;
            ulong ulRecordCounter = ulongRecordCounter_in;

            try
            {
                //  .Net Framework (4.0)
                //  General
                //  Reads events from an event log. The events can be read forwards or backwards from a given point in the event log.
                EventLogReader EventLogReader_in = new EventLogReader(EventLogQuery_in);

                if (EventLogReader_in != null)
                {
                    // ReadEvent returns null when no more events match, so a null first record
                    // means zero events, not failure.
                    EventRecord EventRecord_in = EventLogReader_in.ReadEvent();

                    // if no exception then this worked, so pass back to caller
                    boolEvents = true;
                    m_stringAPIUsed = "EventLogQuery API(.Net4.0)";

                    // now process all the events we got
                    if (boolProcessData_in)
                    {
                        int intActualEventId = 0;
                        DateTime timeEvent = DateTime.Now;
                        String stringEventComputerName = null;

                        // get the localized version instead of the event log "raw" message which doesn't have friendly variable replacements in it
                        String stringFormattedLocalizedEventLogMessage = null;

                        // cancel previous thread since we found a record that is newer than what we need to get
                        CancelDataRetrievalThread();

                        while (EventRecord_in != null)
                        {
                            // keep track of how many records we have processed so far
                            ++ulRecordCounter;
                            // Every record read is counted, including event 111, which is skipped
                            // below.
                            intActualEventId = EventRecord_in.Id;

                            // ignore our own Removable Media Security service and SCCM console start/stop events
                            if ((intActualEventId != 111))
                            {
                                // TimeCreated is nullable. The cast throws on a record without a
                                // time, which ends the whole read in the catch below.
                                timeEvent = (DateTime)EventRecord_in.TimeCreated;
                                stringEventComputerName = EventRecord_in.MachineName;

                                // check that we are getting localized text
                                stringFormattedLocalizedEventLogMessage = EventRecord_in.FormatDescription();
                                // seems that some items can't be localized properly, so show generic instead
                                if (stringFormattedLocalizedEventLogMessage == null)
                                {
                                    // Used when no localized description is available: fixed text
                                    // for 600 and 601, otherwise the first event property as text.
                                    switch (intActualEventId)
                                    {
                                        case 600:
                                            stringFormattedLocalizedEventLogMessage = "Removable Media Security: This software (secRMM) is running in trial mode.  Please obtain a valid license from Privoria Technologies.";
                                            break;
                                        case 601:
                                            stringFormattedLocalizedEventLogMessage = "Removable Media Security: This software (secRMM) is not licensed for this computer.  Please obtain a valid license from Privoria Technologies."; break;
                                        default:
                                            // A record with no properties throws here and ends the
                                            // read through the catch.
                                            stringFormattedLocalizedEventLogMessage = EventRecord_in.Properties[0].Value.ToString();
                                            break;
                                    }
                                }

                                // A return of -2 from ProcessEventRecord stops reading the
                                // remaining events.
                                if (ProcessEventRecord(stringChartName_in, intActualEventId, timeEvent, stringEventComputerName, stringFormattedLocalizedEventLogMessage, enumDateTimeFormat.Local) == -2)
                                    break;
                            }
                            EventRecord_in = EventLogReader_in.ReadEvent();
                        }
                    }
                } // no else - let sequence below run and get the data we need
            }
            catch (System.Exception Exception_in)
            {
                // This message replaces any earlier text and is logged at type 3.
                m_stringExceptionMessage = String.Format("{0}: GetSecRMMEventLogStaticNewAPI2: {1}: Error: {2}", m_stringRemovableMediaDataProviderName, m_stringAPIUsed, Exception_in.Message);
                System.Diagnostics.Trace.WriteLine(m_stringExceptionMessage);
                CMTrace(m_stringExceptionMessage, (int)CMTraceWriter.enumTrace.INFO_ERROR);

                ShowError();
            }
            ulongRecordsProcessed_out = ulRecordCounter;

            return (boolEvents);
        }

        /// <summary>
        /// EventLog class fallback. With boolProcessData_in false, it only checks that the log's
        /// entries can be read.
        /// </summary>
        private Boolean GetSecRMMEventLogStaticOldAPI(String stringChartName_in, Boolean boolProcessData_in, Boolean boolSuppressErrors_in)
        {
            Boolean boolEvents = false;

            try
            {
                EventLog EventLog_in = null;

                if ((m_stringCurrentSecRMMDataSourceComputerName != m_stringLocalComputerName) && (m_stringCurrentSecRMMDataSourceComputerName != "."))
                {
                    // The two-argument form reads the named log on a remote computer.
                    EventLog_in = new EventLog(m_stringEventLogName, m_stringCurrentSecRMMDataSourceComputerName);
                }
                else
                {
                    EventLog_in = new EventLog(m_stringEventLogName);
                }

                //   .net 2.0
                //   Provides interaction with Windows event logs.
                if (!boolProcessData_in)
                {
                    // Touching the first entry makes an unreadable log throw here; the values read
                    // are discarded. An empty log still counts as success.
                    EventLogEntryCollection EventLogEntryCollection_in = EventLog_in.Entries;
                    if (EventLogEntryCollection_in.Count > 0)
                    {
                        long longInstanceId = EventLogEntryCollection_in[0].InstanceId;
                        DateTime timeGenerated = EventLogEntryCollection_in[0].TimeGenerated;
                        String stringGuiCurrentSecRMMDataSourceComputerName = EventLogEntryCollection_in[0].MachineName;
                        String stringMessage = EventLogEntryCollection_in[0].Message;
                    }
                    boolEvents = true;
                    m_stringAPIUsed = "EventLogEntryCollection API(.Net2.0)";
                }
                else
                {
                    // Entries are filtered on TimeGenerated, a local time, after the last record
                    // obtained, held in UTC. The query runs lazily inside the foreach below.
                    var query = from EventLogEntry l_EventLogEntry in (EventLog_in.Entries).Cast<EventLogEntry>()
                                where l_EventLogEntry.TimeGenerated.ToUniversalTime() > RemovableMediaDataProviderBaseClass.m_DateTimeUniversalLatestRecordObtained
                                select new { l_EventLogEntry.InstanceId, l_EventLogEntry.TimeGenerated, l_EventLogEntry.MachineName, l_EventLogEntry.Message };

                    // cancel previous thread since we found a record that is newer than what we need to get
                    CancelDataRetrievalThread();

                    int intRecordCounter = 0;
                    foreach (var item in query)
                    {
                        ++intRecordCounter;
                        // ignore our own Removable Media Security service and SCCM console start/stop events
                        if (item.InstanceId != 111)
                        {
                            // The return value is not checked here, so every matching entry is
                            // processed.
                            ProcessEventRecord(stringChartName_in, item.InstanceId, item.TimeGenerated, item.MachineName, item.Message, enumDateTimeFormat.Local);
                        }
                    }

                    boolEvents = true;
                }
            }
            catch (Exception Exception_in)
            {
                m_stringExceptionMessage = String.Format("{0}: GetSecRMMEventLogStaticOldAPI: {1}: Error: {2}", m_stringRemovableMediaDataProviderName, m_stringAPIUsed, Exception_in.Message);
                Trace.WriteLine(m_stringExceptionMessage);
                CMTrace(m_stringExceptionMessage,(int)CMTraceWriter.enumTrace.INFO_ERROR);
                ShowError();
            }

            return (boolEvents);
        }

        /// <summary>
        /// Reads each archive file with the match-all query "*", so no time cutoff applies to
        /// archives. Returns true if at least one non-null key was visited, whatever that read
        /// returned.
        /// </summary>
        private Boolean GetSecRMMEventMultipleArchives(String stringChartName_in, Boolean boolProcessData_in, Boolean boolSuppressErrors_in)
        {
            Boolean boolEvents = false;
            // One session, built once, is shared by all files.
            EventLogSession thisEventLogSession = GetEventLogSession(boolSuppressErrors_in);
            String stringQuery = "*";

            // If you connect to a remote computer running a previous version of Windows that does not support 
            // the EventLogSession class or MsgContext property, you must specify the appropriate message file
            // as you read each event.

            EventLogQuery thisEventLogQuery = null;
            ulong ullongRecordCounter = 0;
            foreach (DictionaryEntry de in SortedListArchiveFiles)
            {
                if (de.Key != null)
                {
                    thisEventLogQuery = new EventLogQuery(de.Key.ToString(), PathType.FilePath, stringQuery);
                    ulong ullongRecordsProcessed = 0;

                    if (thisEventLogSession != null)
                    {
                        thisEventLogQuery.Session = thisEventLogSession;
                    }
                    boolEvents = GetSecRMMEventLogStaticNewAPI2(stringChartName_in, boolProcessData_in, boolSuppressErrors_in, thisEventLogQuery, ullongRecordCounter, out ullongRecordsProcessed);
                    // The returned count seeds the next file's count.
                    ullongRecordCounter = ullongRecordsProcessed;
                    boolEvents = true;
                    thisEventLogQuery = null;
                }
            }

            return (boolEvents);
        }

        /// <summary>
        /// Last fallback, through WMI Win32_NTLogEvent in root\cimv2 of the target computer.
        /// Returns true once the query completes, even with no rows.
        /// </summary>
        private Boolean GetSecRMMEventLogStaticUsingWMI(String stringChartName_in, Boolean boolProcessData_in, Boolean boolSuppressErrors_in, String stringWQLQuery_in)
        {
            Boolean boolEvents = false;

            try
            {
                // create remote object and pass to WMI constructor
                String stringNamespacePath = @"\\" + m_stringCurrentSecRMMDataSourceComputerName + @"\root\cimv2";

                ObjectQuery ObjectQuery_in;
                // Credentials are omitted only for "localhost" with no user id, because WMI
                // refuses explicit credentials on a local connection.
                ConnectionOptions thisConnectionOptions = null;
                // if remote computer non-explicit auth should work, passing nulls won't work, but passing .Empty does work
                // "" for username and pw also seems to work and is a documented option vs. using .Emptys
                // takes care of "same user, different machine" problem in http://social.msdn.microsoft.com/Forums/en-US/csharpgeneral/thread/0cbcfa09-fa09-4d7d-8094-9673f7873ca3
                if (!((m_stringCurrentSecRMMDataSourceComputerName == m_stringLocalComputerName) && (m_stringCurrentSecRMMDataSourceComputerUserId.Length == 0)))
                {
                    thisConnectionOptions = new ConnectionOptions();
                    thisConnectionOptions.Username = m_stringCurrentSecRMMDataSourceComputerUserId;
                    thisConnectionOptions.Password = m_stringCurrentSecRMMDataSourceComputerPassword;
                    thisConnectionOptions.Authentication = AuthenticationLevel.Default;
                    thisConnectionOptions.Impersonation = ImpersonationLevel.Impersonate;
                }

                // generate ManagementScope vs. using String in constructors because then you could only set 
                // security privilege on current user, not the remote computer.
                ManagementScope ManagementScope_in = new ManagementScope(stringNamespacePath, thisConnectionOptions);

                // since we are connecting to remote computer, make group policy changes regarding security privileges
                ManagementScope_in.Options.EnablePrivileges = true;

                //   Retrieves a collection of management objects based on a specified query.
                ObjectQuery_in = new ObjectQuery(stringWQLQuery_in);

                ManagementObjectSearcher thisManagementObjectSearcher = new ManagementObjectSearcher(ManagementScope_in, ObjectQuery_in);
                //  Returned as a result of invoking a query using the System.Management.ManagementObjectSearcher class.
                ManagementObjectCollection thisManagementObjectCollection = thisManagementObjectSearcher.Get();

                // cancel previous thread since we found a record that is newer than what we need to get
                CancelDataRetrievalThread();

                if (thisManagementObjectCollection != null)
                {
                    int intRecordCounter = 0;

                    foreach (ManagementObject ManagementObject_in in thisManagementObjectCollection)
                    {
                        // EventCode is converted to Int32 and then widened to long.
                        long longActualEventId = System.Convert.ToInt32(ManagementObject_in.Properties["EventCode"].Value);
                        // TimeGenerated, ComputerName and Message must be non-null. A null value
                        // throws and ends the whole read.
                        DateTime timeEvent = ManagementDateTimeConverter.ToDateTime(ManagementObject_in.Properties["TimeGenerated"].Value.ToString());
                        String stringEventComputerName = ManagementObject_in.Properties["ComputerName"].Value.ToString();
                        String stringMessage = ManagementObject_in.Properties["Message"].Value.ToString();

                        boolEvents = true;
                        m_stringAPIUsed = "WMI Win32_NTLogEvent";

                        // In probe mode, the first row proves access and the loop stops before
                        // processing.
                        if (!boolProcessData_in)
                            break;

                        ++intRecordCounter;

                        // ignore our own Removable Media Security service and SCCM console start/stop events
                        if (longActualEventId != 111)
                        {
                            ProcessEventRecord(stringChartName_in, longActualEventId, timeEvent, stringEventComputerName, stringMessage, enumDateTimeFormat.Local);
                        }
                    }
                }

                // Reaching here means the query ran, so an empty result still counts as success.
                boolEvents = true;
            }
            catch (Exception Exception_in)
            {
                m_stringExceptionMessage = String.Format("{0}: GetSecRMMEventLogStaticUsingWMI: {1}: Error: {2}", m_stringRemovableMediaDataProviderName, m_stringAPIUsed, Exception_in.Message);
                Trace.WriteLine(m_stringExceptionMessage);
                CMTrace(m_stringExceptionMessage, (int)CMTraceWriter.enumTrace.INFO_ERROR);

                ShowError();
            }
            return (boolEvents);
        }

        // Converts explicit credential password to SecureString, which doesn't make it more secure, but will be EventLogSession constructor, which requires it
        private SecureString GetPassword()
        {
            // An empty password yields an empty SecureString. The password is copied one char at a
            // time and then made read-only, so any later append throws.
            SecureString secretPW = new SecureString();
            // convert to char
            char[] pass = m_stringCurrentSecRMMDataSourceComputerPassword.ToCharArray();
            for (int i = 0; i < pass.Length; i++)
            {
                secretPW.AppendChar(pass[i]);
            }
            // secure your SecurePW     
            secretPW.MakeReadOnly();
            return secretPW;
        }
        #endregion // "GetEventLog"

        #region "test

        /// <summary>
        /// Runs the shared connection test under the wait cursor; the finally restores the cursor
        /// even if the test throws.
        /// </summary>
        public Boolean Test()
        {
            Boolean boolTest = false;

            try
            {
                MouseWait();

                boolTest = TestInternal(CheckConnection);
            }
            finally
            {
                MouseNormal();
            }

            return (boolTest);
        }
        #endregion // "test"
    }
}
