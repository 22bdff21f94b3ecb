/*
 * Reads secRMM removable-media events from an Azure Monitor Log Analytics workspace and hands them
 * to the dashboard's chart processing. Settings supply the tenant, workspace, application id and
 * secret. The first data request signs in with the application secret. After that, each request
 * gets a bearer token and sends a GET query for custom-log records newer than the latest record
 * already obtained. The JSON reply is deserialized into the nested data contracts, each row's
 * positional values are copied into a RowsData, and each row becomes a secRMMEventGeneric passed
 * to ProcessEventRecord2, with m_AzureLogAnalyticsData carrying the result between the HTTP and
 * processing steps.
 */
namespace secRMMRemovableMediaDashboard
{
    using System;
    using System.Net;
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Windows;
    using secRMMAzureAuthentication;
    using secRMMParsing;
    using RemovableMediaChartsUserControl;
    using draroTec;
    using System.Globalization;

    /// <summary>
    /// Implements the provider interface on top of the shared base class, which owns the connection
    /// flag, attempt counter, reset event, record counters and the latest-record timestamp used
    /// here.
    /// </summary>
    public class RemovableMediaDataProviderAzureLog: RemovableMediaDataProviderBaseClass, RemovableMediaDataProviderInterface
    {
        // Constants/statics
        private const string m_stringRemovableMediaDataProviderAzureLog = "RemovableMediaDataProviderAzureLog.";
        /// <summary>
        /// Inserted right after the Log Analytics resource URI in GetQuery, so the request path
        /// reads as that URI followed by v1/workspaces/{workspace}/query.
        /// </summary>
        public const string m_stringAPIVersion = "v1";
        /// <summary>
        /// Used as the first token of the query text, so it names the table that is queried.
        /// </summary>
        private const string m_stringLogName = "secRMM_CL";
        /// <summary>
        /// Static, so one value is shared by every instance. GetSecRMMDataHttp clears it before
        /// each query and sets it only when the request or parsing fails.
        /// </summary>
        public static string m_stringErrorMessage;

        // Attributes
        private string m_stringTenantId;
        /// <summary>
        /// The four properties below read and write the same fields the constructor fills from
        /// settings, so changing them after construction changes what later Connect and GetQuery
        /// calls use.
        /// </summary>
        public string stringTenantId
        {
            get { return m_stringTenantId; }
            set { m_stringTenantId = value; }
        }

        private string m_stringWorkspaceId;
        public string stringWorkspaceId
        {
            get { return m_stringWorkspaceId; }
            set { m_stringWorkspaceId = value; }
        }

        private string m_stringApplicationId;
        public string stringApplicationId
        {
            get { return m_stringApplicationId; }
            set { m_stringApplicationId = value; }
        }

        private string m_stringApplicationSecret;
        public string stringApplicationSecret
        {
            get { return m_stringApplicationSecret; }
            set { m_stringApplicationSecret = value; }
        }

        // Fields
        private string m_stringFunctionName = "LogAnalytics";
        /// <summary>
        /// Passed with m_stringFunctionName to the application-secret sign-in in Connect; neither
        /// value comes from settings.
        /// </summary>
        private string m_stringRedirectURI = "http://localhost";
        /// <summary>
        /// Holds the raw JSON text of the most recent successful reply; it is only reassigned,
        /// never cleared, by a failed request.
        /// </summary>
        private string m_stringJSONAzureLogAnalyticsData;
        /// <summary>
        /// Null means there is nothing to process: GetSecRMMDataInternal clears it before each
        /// attempt, and the catch-all handler clears it again on failure.
        /// </summary>
        AzureLogAnalyticsData m_AzureLogAnalyticsData;

        // Constructors
        public RemovableMediaDataProviderAzureLog(SettingsDataSource SettingsDataSource_in) : base(m_stringRemovableMediaDataProviderAzureLog, SettingsDataSource_in)
        {
            // Initialize fields from Settings data
            m_stringTenantId = m_SettingsDataSource.ConnectionValue1;
            // Settings columns map by position: ConnectionValue1 is the tenant, ConnectionValue2
            // the workspace, AuthenticationValue1 the application id and AuthenticationValue2 the
            // secret.
            m_stringWorkspaceId = m_SettingsDataSource.ConnectionValue2;
            m_stringApplicationId = m_SettingsDataSource.AuthenticationValue1;
            m_stringApplicationSecret = m_SettingsDataSource.AuthenticationValue2;
        }

        // Connect method
        private Boolean Connect()
        {
            // The sign-in call takes a native application code argument, which this secret-based
            // flow fills with a fixed placeholder text.
            string stringNative_Application_code = "N/A";

            Boolean boolResult;
            boolResult = AzureAuthentication.RequestAccessUsingApplicationSecret(m_stringFunctionName, m_stringTenantId, m_stringApplicationId, stringNative_Application_code, m_stringApplicationSecret, m_stringRedirectURI);
            // On failure the user sees the authentication library's own error text in a modal box,
            // and false is returned so callers skip the query.
            if(boolResult == false)
            {
                MessageBox.Show(String.Format("{0}: Error occured when connecting: {1}", m_stringRemovableMediaDataProviderAzureLog, AzureAuthentication.m_stringErrorMessage), RemovableMediaViewModel.m_stringTitleBase, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return boolResult;
        }

        // Check connection method
        private Boolean CheckConnection(string stringChartName_in)
        {
            // Sign-in happens only while not connected, so once Connect succeeds, later calls
            // return at once without counting an attempt or signalling the event.
            if (m_boolConnected == false)
            {
                m_boolConnected = Connect();
                m_intConnectionAttempts++;
                // Signals the base class's reset event after every sign-in attempt, whether it
                // succeeded or not, so anything waiting on it is released either way.
                m_ManualResetEvent.Set();
            }
            return m_boolConnected;
        }

        // GetSecRMMData method
        //
        // GetSecRMMData method - queries the secRMM_CL Azure Monitor custom log through GetSecRMMDataHttp and passes the returned
        // results to ProcessAzureLogAnalyticsData.
        //
        public void GetSecRMMData(string stringChartName_in, UInt64 ulongCalledGetSecRMMDataCount_in)
        {
            // Passes GetSecRMMDataInternal as a delegate, so the base class's GetData decides when
            // and how the actual fetch runs.
            GetData(GetSecRMMDataInternal, stringChartName_in, ulongCalledGetSecRMMDataCount_in);
        }

        private int GetSecRMMDataInternal(string stringChartName_in, UInt64 ulongCalledGetSecRMMDataCount_in)
        {
            // The result is never changed below, so this method returns 0 whether or not data was
            // fetched.
            int intResult = 0;

            // Cleared first so data from an earlier call can never be processed again if this
            // call's connection or query fails.
            m_AzureLogAnalyticsData = null;

            // Connect
            CheckConnection(stringChartName_in);

            // The connection flag is read again instead of using CheckConnection's return value;
            // both hold the same state here.
            if (m_boolConnected == true)
            {
                // Get the data
                GetSecRMMDataHttp();
                // Null here means the request or row parsing failed, and the reason is left in
                // m_stringErrorMessage.
                if(m_AzureLogAnalyticsData != null)
                    ProcessAzureLogAnalyticsData(stringChartName_in);
            }
            return intResult;
        }

        /// <summary>
        /// Public and self-contained: it depends only on the authentication state set up by Connect
        /// and on the latest-record timestamp. The token request and the request creation sit
        /// outside the try block, so exceptions from them reach the caller.
        /// </summary>
        public void GetSecRMMDataHttp()
        {
            // Get Log Analytics access token
            string stringAccessToken = AzureAuthentication.GetAccessToken(AzureAuthentication.GetResourceLogAnalyticsURI());

            string stringQuery = GetQuery();
            
            m_stringErrorMessage = null;

            // Query the Azure Log
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(stringQuery);
            httpWebRequest.Method = "GET";
            // The token is sent as an OAuth bearer header; InvariantCulture keeps the formatting
            // independent of the user's locale.
            httpWebRequest.Headers.Add("Authorization", String.Format(CultureInfo.InvariantCulture, "Bearer {0}", stringAccessToken));

            try
            {
                // GetResponse throws a WebException for non-success HTTP status codes, so only a
                // successful reply reaches the reading and deserializing below.
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    m_stringJSONAzureLogAnalyticsData = streamReader.ReadToEnd();

                    // Deserialize JSON
                    MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(m_stringJSONAzureLogAnalyticsData));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(AzureLogAnalyticsData));
                    // The rows arrive as JSON arrays, not objects, so the serializer reads each one
                    // into rowValues. ParseRowData then makes a RowsData of each.
                    m_AzureLogAnalyticsData = (AzureLogAnalyticsData)(ser.ReadObject(memoryStream));
                    // The deserialized data is complete here, so the memory stream is closed.
                    memoryStream.Close();

                    // Parse the row data into Azure Log Analytics Data fields
                    ParseRowData();
                }
                // Reached only when reading, deserializing and ParseRowData all succeed; on an
                // exception the response is left to the catch handlers.
                httpResponse.Close();
                httpResponse.Dispose();
            }
            catch (WebException webException)
            {
                // When the service replied with an error status, its reply body (usually a JSON
                // error description) is kept as the message instead of the generic exception text.
                if (webException.Response != null)
                {
                    using (var errorResponse = webException.Response.GetResponseStream())
                    {
                        using (var reader = new StreamReader(errorResponse))
                        {
                            m_stringErrorMessage = reader.ReadToEnd();
                        }
                    }
                }
                else
                {
                    // No reply at all, for example a name-resolution or connection failure, so
                    // only the exception text is available.
                    m_stringErrorMessage = webException.Message;
                }
            }
            catch (Exception ex)
            {
                // A response whose rows could not all be parsed is not processed either.
                m_AzureLogAnalyticsData = null;
                m_stringErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Builds the full request URL, including the Kusto query text, from the resource URI, API
        /// version, workspace id, table name and the latest-record bound.
        /// </summary>
        private string GetQuery()
        {
            // The "newer than" bound is the latest record already obtained, formatted as
            // month/day/year with a 24-hour clock in the invariant culture, so '/' and ':' stay
            // whatever the user's culture. This avoids fetching the same records again.
            System.String stringRemovableMediaDateTimeUniversalLatestRecordObtained = m_DateTimeUniversalLatestRecordObtained.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            // Query the Azure Log
            return string.Format(@"{0}{1}/workspaces/{2}/query?query={3} | where TimeGenerated > datetime(""{4}"")",
                AzureAuthentication.GetResourceLogAnalyticsURI(),
                m_stringAPIVersion,
                m_stringWorkspaceId,
                m_stringLogName,
                stringRemovableMediaDateTimeUniversalLatestRecordObtained);
        }

        /// <summary>
        /// Turns each table's positional rowValues into RowsData objects and updates the base
        /// class's record counters.
        /// </summary>
        private void ParseRowData()
        {
            // Loop through the tables and their rows.
            foreach (AzureLogAnalyticsTablesData azureLogAnalyticsTablesData in m_AzureLogAnalyticsData.tables)
            {
                // Reset per table, so after the loop it holds the row count of the last table
                // only, and the call counter below rises once per table.
                m_intRecordsRetrievedCount = 0;
                // Replaced on every parse. This list is the only one ProcessAzureLogAnalyticsData
                // reads, since the serializer never fills it.
                azureLogAnalyticsTablesData.rows = new List<RowsData>();
                // Each row arrives as a JSON array of the column values, which the serializer has
                // read into rowValues with their commas, brackets, quotes and escapes intact.
                foreach (string[] stringaRowData in azureLogAnalyticsTablesData.rowValues)
                {
                    RowsData rowsData = new RowsData();
                    azureLogAnalyticsTablesData.rows.Add(rowsData);

                    // Values are taken strictly in column order: a row with fewer than 33 values
                    // throws IndexOutOfRangeException, which the catch-all in GetSecRMMDataHttp
                    // turns into a null result. If the table's column order changes, these
                    // assignments must change with it.
                    int intRowDataParseIndex = 0;

                    // Save the row data in the appropriate member properties
                    rowsData.TenantId = stringaRowData[intRowDataParseIndex++];
                    rowsData.SourceSystem = stringaRowData[intRowDataParseIndex++];
                    rowsData.MG = stringaRowData[intRowDataParseIndex++];
                    rowsData.ManagementGroupName = stringaRowData[intRowDataParseIndex++];
                    rowsData.TimeGenerated = stringaRowData[intRowDataParseIndex++];
                    rowsData.Computer = stringaRowData[intRowDataParseIndex++];
                    rowsData.RawData = stringaRowData[intRowDataParseIndex++];
                    rowsData.Event_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.Time_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.User_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.UserSID_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.Drive_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.Volume_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.DeviceDescription_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.SerialNumber_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.Model_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.InternalID_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.TargetFile_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.SourceFile_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.SourceFileSize_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.SourceFileLastWrite_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.ProgramName_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.ProgramPID_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.Message = stringaRowData[intRowDataParseIndex++];
                    rowsData.PropertyName_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.PropertyAction_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.PropertyValue_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.PreviousPropertyValue_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.ConfigurationTarget_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.PropertyOperationStatus_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.AdditionalProgramInfo_s = stringaRowData[intRowDataParseIndex++];
                    rowsData.Type = stringaRowData[intRowDataParseIndex++];
                    // SerialNumber_g is never assigned here, so it stays null on every parsed row.
                    rowsData._ResourceId = stringaRowData[intRowDataParseIndex++];
                    m_intRecordsRetrievedCount++;
                }
                m_ulongCalledGetSecRMMDataCount++;
            }
        }

        private void ProcessAzureLogAnalyticsData(string stringChartName_in)
        {
            // Loop throupgh tables (which should be one)
            foreach (AzureLogAnalyticsTablesData azureLogAnalyticsTablesData in m_AzureLogAnalyticsData.tables)
            {
                // Loop through rows with row data. (In format proper for secRMMEvent...)
                foreach (RowsData rowsData in azureLogAnalyticsTablesData.rows)
                {
                    // An empty Time_s falls back to TimeGenerated; a null Time_s is not empty, so
                    // Convert.ToDateTime receives null and yields DateTime.MinValue. The text is
                    // parsed with the current culture.
                    DateTime dateTimeEvent = Convert.ToDateTime((rowsData.Time_s != "") ? rowsData.Time_s : rowsData.TimeGenerated);
                    // The event is first built from time, computer and message, and then Fill
                    // copies every secRMM-specific column into it in the order Fill's parameters
                    // expect.
                    secRMMEventGeneric secRMMEvent = new secRMMEventGeneric(0, dateTimeEvent, rowsData.Computer, rowsData.Message);
                    secRMMEvent.Fill(rowsData.Event_s, rowsData.Time_s, rowsData.Computer, rowsData.User_s, rowsData.UserSID_s, rowsData.Drive_s, rowsData.Volume_s, rowsData.DeviceDescription_s, rowsData.SerialNumber_s, rowsData.Model_s, rowsData.InternalID_s, rowsData.TargetFile_s, rowsData.SourceFile_s, rowsData.SourceFileSize_s, rowsData.SourceFileLastWrite_s, rowsData.ProgramName_s, rowsData.ProgramPID_s, rowsData.Message, rowsData.PropertyName_s, rowsData.PropertyAction_s, rowsData.PropertyValue_s, rowsData.PreviousPropertyValue_s, rowsData.ConfigurationTarget_s, rowsData.PropertyOperationStatus_s, rowsData.AdditionalProgramInfo_s);
                    // The UTC flag tells the base class how to interpret dateTimeEvent when it
                    // adds the record to the chart and updates the latest-record bound.
                    ProcessEventRecord2(stringChartName_in, dateTimeEvent, secRMMEvent, enumDateTimeFormat.UTC);
                }
            }
        }

        // DataContracts for JSON parsing
        [DataContract]
        public class ColumnsData
        {
            /// <summary>
            /// Describes a response column by name and type; the columns are deserialized but not
            /// used to map rows, which rely on fixed positions.
            /// </summary>
            [DataMember]
            public string name { get; set; }
            [DataMember]
            public string type { get; set; }
        }
            
        [DataContract]
        public class RowsData
        {
            /// <summary>
            /// These DataMember attributes are not used when reading the reply, because rows are
            /// read as arrays into rowValues and copied here by ParseRowData.
            /// </summary>
            [DataMember]
            public string TenantId { get; set; }
            [DataMember]
            public string SourceSystem { get; set; }
            [DataMember]
            public string MG { get; set; }
            [DataMember]
            public string ManagementGroupName { get; set; }
            [DataMember]
            public string TimeGenerated { get; set; }
            [DataMember]
            public string Computer { get; set; }
            [DataMember]
            public string RawData { get; set; }
            /// <summary>
            /// Not among the positional values ParseRowData reads, so it is never filled.
            /// </summary>
            [DataMember]
            public string SerialNumber_g { get; set; }
            [DataMember]
            public string Event_s { get; set; }
            [DataMember]
            public string Time_s { get; set; }
            [DataMember]
            public string User_s { get; set; }
            [DataMember]
            public string UserSID_s { get; set; }
            [DataMember]
            public string Drive_s { get; set; }
            [DataMember]
            public string Volume_s { get; set; }
            [DataMember]
            public string DeviceDescription_s { get; set; }
            [DataMember]
            public string SerialNumber_s { get; set; }
            [DataMember]
            public string Model_s { get; set; }
            [DataMember]
            public string InternalID_s { get; set; }
            [DataMember]
            public string TargetFile_s { get; set; }
            [DataMember]
            public string SourceFile_s { get; set; }
            [DataMember]
            public string SourceFileSize_s { get; set; }
            [DataMember]
            public string SourceFileLastWrite_s { get; set; }
            [DataMember]
            public string ProgramName_s { get; set; }
            [DataMember]
            public string ProgramPID_s { get; set; }
            [DataMember]
            public string Message { get; set; }
            [DataMember]
            public string PropertyName_s { get; set; }
            [DataMember]
            public string PropertyAction_s { get; set; }
            [DataMember]
            public string PropertyValue_s { get; set; }
            [DataMember]
            public string PreviousPropertyValue_s { get; set; }
            [DataMember]
            public string ConfigurationTarget_s { get; set; }
            [DataMember]
            public string PropertyOperationStatus_s { get; set; }
            [DataMember]
            public string AdditionalProgramInfo_s { get; set; }
            [DataMember]
            public string Type { get; set; }
            [DataMember]
            public string _ResourceId { get; set; }
        }

        /// <summary>
        /// This mirrors one entry of the response "tables" array; only rows are used for the
        /// events. The response's "rows" are arrays of values, read into rowValues; ParseRowData
        /// fills rows from them.
        /// </summary>
        [DataContract]
        public class AzureLogAnalyticsTablesData
        {
            [DataMember]
            public string name { get; set; }
            /// <summary>
            /// Column descriptions returned with the table; only deserialized, never read in this
            /// class.
            /// </summary>
            [DataMember]
            public List<ColumnsData> columns;
            /// <summary>
            /// Maps the JSON "rows" member to an array of value strings per row, because each row
            /// arrives as an array rather than a named object.
            /// </summary>
            [DataMember(Name = "rows")]
            public List<string[]> rowValues;
            /// <summary>
            /// Carries no DataMember, so the serializer skips it; it stays null until ParseRowData
            /// creates it.
            /// </summary>
            public List<RowsData> rows;
        }

        [DataContract]
        public class AzureLogAnalyticsData
        {
            /// <summary>
            /// The top-level reply holds a list of tables; both loops over it handle any number of
            /// tables, not only one.
            /// </summary>
            [DataMember]
            public List<AzureLogAnalyticsTablesData> tables;
        }

        /// <summary>
        /// Used to check the settings: the base class's TestInternal is given CheckConnection as
        /// the connection routine and returns its verdict.
        /// </summary>
        public Boolean Test()
        {
            Boolean boolResult = false;

            try
            {
                // The cursor change wraps only the test, so a slow sign-in shows the wait cursor.
                MouseWait();
                boolResult = TestInternal(CheckConnection);
            }
            finally
            {
                // Runs in finally so the normal cursor comes back even if the sign-in or the test
                // throws.
                MouseNormal();
            }

            return boolResult;
        }
    }
}
