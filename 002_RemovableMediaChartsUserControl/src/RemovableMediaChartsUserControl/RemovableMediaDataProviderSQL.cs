/*
 * Reads secRMM events from a SQL Server database through one shared connection and a parameterised
 * query for rows newer than a base-class time. The constructor copies server, database, user and
 * password from the settings, then builds the connection object, the command and the
 * @latestDateTime parameter once. When a user and password are set and CanImpersonate accepts
 * them, the provider uses integrated security and impersonates around each fetch and test;
 * otherwise it sends SQL credentials. GetSecRMMData passes GetSecRMMDataInternal to the base
 * GetData; that method opens the connection on first use, runs the query and hands each row to
 * ProcessEventRecord.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// Return codes of ProcessEventRecord.
    /// </summary>
    public enum Err
    {
        /// <summary>
        /// The only value compared: GetSecRMMDataInternal counts a row as retrieved when
        /// ProcessEventRecord returns it.
        /// </summary>
        ERROR_SUCCESS = 0
    }

    public class RemovableMediaDataProviderSQL : RemovableMediaDataProviderBaseClass, RemovableMediaDataProviderInterface
    {
        /// <summary>
        /// Name the query text must contain; CreateSqlCommandParameter binds a DateTime under it.
        /// </summary>
        protected const String m_stringSqlParameterName = "@latestDateTime";

        /// <summary>
        /// Provider name used as the prefix of every error message.
        /// </summary>
        String m_stringRemovableMediaDataProviderSQL;
        protected String m_stringQueryString;

        /// <summary>
        /// Set by GetConnectionStringIntegratedSecurity and never cleared; ShowConnectionError uses
        /// it to choose which connection string form to print.
        /// </summary>
        Boolean m_boolIsIntegratedSecurityConnectionString = false;

        /// <summary>
        /// Printed instead of the password in error messages.
        /// </summary>
        const String m_stringHidePassword = "********";

        /// <summary>
        /// These properties only wrap the fields below. Setting them after construction does not
        /// rebuild the connection, which the constructor has already made.
        /// </summary>
        public string stringCurrentSecRMMDataSourceComputerName
        {
            get { return m_stringCurrentSecRMMDataSourceComputerName; }
            set { m_stringCurrentSecRMMDataSourceComputerName = value; }
        }

        public string stringCurrentSecRMMDataSourceComputerUserId
        {
            get { return m_stringCurrentSecRMMDataSourceComputerUserId; }
            set { m_stringCurrentSecRMMDataSourceComputerUserId = value; }
        }
        public string stringCurrentSecRMMDataSourceComputerPassword
        {
            get { return m_stringCurrentSecRMMDataSourceComputerPassword; }
            set { m_stringCurrentSecRMMDataSourceComputerPassword = value; }
        }

        public string stringDatabaseName
        {
            get { return m_stringDatabaseName; }
            set { m_stringDatabaseName = value; }
        }

        /// <summary>
        /// Set by CreateConnection when CanImpersonate accepts the credentials; GetSecRMMData and
        /// Test then impersonate around their database work.
        /// </summary>
        Boolean m_boolUseImpersonation = false;
        String m_stringCurrentSecRMMDataSourceComputerName;
        /// <summary>
        /// The constructor replaces these defaults with settings values, which may be null; the ??
        /// in GetConnectionStringNonIntegratedSecurity handles that case.
        /// </summary>
        String m_stringCurrentSecRMMDataSourceComputerUserId = "";
        String m_stringCurrentSecRMMDataSourceComputerPassword = "";
        String m_stringDatabaseName = "";

        /// <summary>
        /// Records the connection string that built m_SqlConnection; set only when building
        /// succeeded.
        /// </summary>
        private String m_stringConnectionString = null;
        /// <summary>
        /// One connection shared by fetches and Test; a fetch leaves it open once Connect has
        /// succeeded.
        /// </summary>
        SqlConnection m_SqlConnection = null;

        SqlCommand m_SqlCommand = null;
        SqlParameter m_SqlParameter = null;

        /// <summary>
        /// ConnectionValue1 and ConnectionValue2 give the server and database, and
        /// AuthenticationValue1 and AuthenticationValue2 the user and password. Everything is built
        /// here, so the settings must be complete before construction.
        /// </summary>
        public RemovableMediaDataProviderSQL(SettingsDataSource SettingsDataSource_in, 
                                       String stringRemovableMediaDataProviderName_in, 
                                       String stringQueryString_in)
            : base(stringRemovableMediaDataProviderName_in, SettingsDataSource_in)
        {
            m_stringRemovableMediaDataProviderSQL = stringRemovableMediaDataProviderName_in;
            m_stringQueryString = stringQueryString_in;

            stringCurrentSecRMMDataSourceComputerName = m_SettingsDataSource.ConnectionValue1;
            stringDatabaseName = m_SettingsDataSource.ConnectionValue2;

            stringCurrentSecRMMDataSourceComputerUserId = m_SettingsDataSource.AuthenticationValue1;
            stringCurrentSecRMMDataSourceComputerPassword = m_SettingsDataSource.AuthenticationValue2;

            // Its result is not kept; a failed step has already been reported through ShowError.
            SetupDatabaseAccess();
        }

        /// <summary>
        /// Order matters: the command needs the connection object, and the parameter is attached to
        /// the command. Because &amp;&amp; short-circuits, the first failure stops the chain and
        /// the later parts stay null.
        /// </summary>
        private bool SetupDatabaseAccess()
        {
            bool boolAccessSet = false;

            if (this.CreateConnection() &&
                this.CreateSqlCommand() &&
                this.CreateSqlCommandParameter())
            {
                m_SqlCommand.Parameters.Add(m_SqlParameter);
                boolAccessSet = true;
            }

            return boolAccessSet;
        }

        /// <summary>
        /// SqlConnectionStringBuilder escapes each value, and null fields become empty strings;
        /// this path leaves the integrated-security flag untouched.
        /// </summary>
        private string GetConnectionStringNonIntegratedSecurity()
        {
            SqlConnectionStringBuilder SqlConnectionStringBuilder = new SqlConnectionStringBuilder();
            SqlConnectionStringBuilder.IntegratedSecurity = false;
            SqlConnectionStringBuilder.UserID = m_stringCurrentSecRMMDataSourceComputerUserId ?? String.Empty;
            SqlConnectionStringBuilder.Password = m_stringCurrentSecRMMDataSourceComputerPassword ?? String.Empty;
            SqlConnectionStringBuilder.InitialCatalog = m_stringDatabaseName ?? String.Empty;
            SqlConnectionStringBuilder.DataSource = m_stringCurrentSecRMMDataSourceComputerName ?? String.Empty;
            return SqlConnectionStringBuilder.ConnectionString;
        }

        /// <summary>
        /// Also sets m_boolIsIntegratedSecurityConnectionString, so ShowConnectionError prints this
        /// form from then on, even if the connection is never made.
        /// </summary>
        private string GetConnectionStringIntegratedSecurity()
        {
            string stringConnectionString = String.Format("Persist Security Info=False;Integrated Security=true;Initial Catalog={0};Server={1}",
                                                        m_stringDatabaseName,
                                                        m_stringCurrentSecRMMDataSourceComputerName);

            m_boolIsIntegratedSecurityConnectionString = true;

            return stringConnectionString;
        }
        /// <summary>
        /// With both user and password set, it uses integrated security under impersonation when
        /// CanImpersonate accepts them, and a SQL login otherwise. With either missing, it uses
        /// integrated security as the process identity. Only the SqlConnection object is built
        /// here; no server is contacted until Connect or Test.
        /// </summary>
        private bool CreateConnection()
        {
            bool boolCreated = false;
            Exception ExceptionConnectionIntegratedSecurity = null;
            Exception ExceptionConnectionNonIntegratedSecurity = null;
            String stringTryConnectionString = null;

            if (!String.IsNullOrEmpty(m_stringCurrentSecRMMDataSourceComputerUserId) &&
                !String.IsNullOrEmpty(m_stringCurrentSecRMMDataSourceComputerPassword))
            {
                if (CanImpersonate(m_stringCurrentSecRMMDataSourceComputerUserId, m_stringCurrentSecRMMDataSourceComputerPassword))
                {
                    m_boolUseImpersonation = true;
                    stringTryConnectionString = GetConnectionStringIntegratedSecurity();
                }
                else
                {
                    stringTryConnectionString = GetConnectionStringNonIntegratedSecurity();
                }

                // Despite the variable name, this holds the result for whichever string the branch
                // above chose.
                ExceptionConnectionNonIntegratedSecurity = CreateConnection2(stringTryConnectionString);

                if (ExceptionConnectionNonIntegratedSecurity == null)
                {
                    m_stringConnectionString = stringTryConnectionString;
                    boolCreated = true;
                }
                else
                {
                    ShowConnectionError(ExceptionConnectionNonIntegratedSecurity, "CreateConnection[NonIntegratedSecurity]");
                }
            }
            else
            {
                stringTryConnectionString = GetConnectionStringIntegratedSecurity();
                ExceptionConnectionIntegratedSecurity = CreateConnection2(stringTryConnectionString);

                if (ExceptionConnectionIntegratedSecurity == null)
                {
                    m_stringConnectionString = stringTryConnectionString;
                    boolCreated = true;
                }
                else
                {
                    ShowConnectionError(ExceptionConnectionIntegratedSecurity, "CreateConnection[IntegratedSecurity]");
                }
            }

            return boolCreated;
        }

        /// <summary>
        /// Returns the exception instead of throwing, so CreateConnection can report it with its
        /// branch label; on failure m_SqlConnection keeps its previous value.
        /// </summary>
        private Exception CreateConnection2(String stringConnectionString_in)
        {
            Exception ExceptionConnection = null;

            try
            {
                m_SqlConnection = CreateConnection3(stringConnectionString_in);
            }
            catch (Exception ex)
            {
                ExceptionConnection = ex;
            }

            return ExceptionConnection;
        }

        /// <summary>
        /// The SqlConnection constructor parses the string and throws on a malformed one, which
        /// CreateConnection2 catches.
        /// </summary>
        private SqlConnection CreateConnection3(String stringConnectionString_in)
        {
            return new SqlConnection(stringConnectionString_in);
        }

        /// <summary>
        /// Opens the shared connection. Any failure, including a null connection, is reported
        /// through ShowConnectionError and gives false.
        /// </summary>
        private bool Connect()
        {
            bool boolConnected = false;

            try
            {
                m_SqlConnection.Open();
                boolConnected = true;
            }
            catch (Exception e)
            {
                ShowConnectionError(e, "Connect");
            }

            return boolConnected;
        }

        /// <summary>
        /// Binds the subclass query to whatever m_SqlConnection holds at this point.
        /// </summary>
        private bool CreateSqlCommand()
        {
            bool boolCreated = false;

            try
            {
                String stringQuery = GetQuery();

                m_SqlCommand = new SqlCommand(stringQuery, m_SqlConnection);

                boolCreated = true;
            }
            catch (Exception e)
            {
                m_stringExceptionMessage = String.Format("{0} SqlCommand creation failed:\n" +
                    "{1}" +
                    "query string:\n" +
                    "{2}",
                    m_stringRemovableMediaDataProviderSQL, e.Message, m_stringQueryString);

                ShowError();
            }

            return boolCreated;
        }

        private String GetQuery()
        {
            return m_stringQueryString;
        }

        /// <summary>
        /// Only the name and type are set here; SetSqlCommandParameterValue sets the value before
        /// each execution.
        /// </summary>
        private bool CreateSqlCommandParameter()
        {
            bool boolCreated = false;

            try
            {
                m_SqlParameter = new SqlParameter(m_stringSqlParameterName, System.Data.SqlDbType.DateTime);
                boolCreated = true;
            }
            catch (Exception ex)
            {
                m_stringExceptionMessage = String.Format("{0} SqlParameter creation failed:\n" +
                    "{1}",
                    m_stringRemovableMediaDataProviderSQL, ex.Message);

                ShowError();
            }

            return boolCreated;
        }

        private bool SetSqlCommandParameterValue()
        {
            bool boolSet = false;

            try
            {
                // Uses the UTC form of the base-class time, and the query keeps only rows strictly
                // later than it.
                m_SqlParameter.Value = GetTimeForQueryWhereClauseAsDateTime(enumDateTimeFormat.UTC);
                boolSet = true;
            }
            catch (Exception ex)
            {
                m_stringExceptionMessage = String.Format("{0} SqlParameter set value failed:\n" +
                    "{1}",
                    m_stringRemovableMediaDataProviderSQL, ex.Message);

                ShowError();
            }

            return boolSet;
        }

        /// <summary>
        /// Calls Connect only while not connected and counts each attempt, so the next fetch after
        /// a failure tries again. The event is set after every attempt, whether it succeeded or
        /// not.
        /// </summary>
        private bool CheckConnection(string stringChartName_in)
        {
            if (m_boolConnected == false)
            {
                m_boolConnected = Connect();
                m_intConnectionAttempts++;

                m_ManualResetEvent.Set();
            }

            return m_boolConnected;
        }

        /// <summary>
        /// Impersonation wraps the whole fetch so the integrated-security open runs as the
        /// configured account; it stops even when the fetch is skipped or throws.
        /// </summary>
        public void GetSecRMMData(String stringChartName_in, ulong ulongCalledGetSecRMMDataCount_in)
        {
            bool boolContinue = true;

            if (m_boolUseImpersonation == true)
            {
                boolContinue = ImpersonateStart(m_stringCurrentSecRMMDataSourceComputerUserId, m_stringCurrentSecRMMDataSourceComputerPassword);
            }

            try
            {
                if (boolContinue == true)
                {
                    GetData(GetSecRMMDataInternal, stringChartName_in, ulongCalledGetSecRMMDataCount_in);
                }
            }
            finally
            {
                if (m_boolUseImpersonation == true)
                {
                    ImpersonateStop();
                }
            }
        }

        /// <summary>
        /// Returns the result code of the last row processed, or 0 when no row was processed.
        /// m_ulongCalledGetSecRMMDataCount grows only when the query returned rows.
        /// </summary>
        public int GetSecRMMDataInternal(string stringChartName_in, ulong ulongCalledGetSecRMMDataCount_in)
        {
            int intResult = 0;

            CheckConnection(stringChartName_in);

            if (m_boolConnected == true)
            {
                bool boolExecuteRetval = false;
                if (SetSqlCommandParameterValue() == true)
                {
                    SqlDataReader SqlDataReader = null;

                    int intSqlRetryCount = 0;
                    // intSqlRetryCount starts at 0 and the catch leaves it there, so the body runs
                    // once: the while test reads 0, fails, and then post-decrements the count to
                    // -1.
                    do
                    {
                        try
                        {
                            SqlDataReader = m_SqlCommand.ExecuteReader();

                            boolExecuteRetval = true;
                            intSqlRetryCount = 0;
                        }
                        catch (Exception ex)
                        {
                            m_stringExceptionMessage = String.Format("{0} SqlCommand.ExecuteReader failed:\n" +
                                "{1}",
                                m_stringRemovableMediaDataProviderSQL, ex.Message);
                            ShowError();
                        }
                        finally
                        {
                            // allow display of progress bar
                            // when query is not slow, this dosen't work in time to show anything
                            this.CancelDataRetrievalThread();
                        }
                    }
                    while (intSqlRetryCount-- > 0);

                    // The reader is closed even when a row throws, since the shared connection takes
                    // no further ExecuteReader while it is open.
                    try
                    {
                        // The && reads HasRows only after ExecuteReader succeeded, so the reader
                        // is not null here.
                        if (boolExecuteRetval == true && SqlDataReader.HasRows)
                        {
                            // Each subclass query must return these four columns in this order: an
                            // int, a datetime, then two strings.
                            const int intFieldOrdinalColumnEventId = 0;
                            const int intFieldOrdinalColumnDateCreated = 1;
                            const int intFieldOrdinalColumnComputerName = 2;
                            const int intFieldOrdinalColumnMessage = 3;

                            // EventID, TimeGenerated, ComputerName, Message

                            m_intRecordsRetrievedCount = 0;
                            while (SqlDataReader.Read())
                            {
                                SqlInt32 int32EventId = SqlDataReader.GetInt32(intFieldOrdinalColumnEventId);
                                SqlDateTime SqlDateTimeDateCreated = SqlDataReader.GetDateTime(intFieldOrdinalColumnDateCreated);
                                SqlString SqlStringComputerName = SqlDataReader.GetSqlString(intFieldOrdinalColumnComputerName);
                                SqlString SqlStringMessage = SqlDataReader.GetSqlString(intFieldOrdinalColumnMessage);

                                // A NULL computer name or message makes .Value throw; the
                                // exception leaves the loop, the finally closes the reader, and
                                // the exception reaches the caller.
                                intResult = ProcessEventRecord(stringChartName_in, int32EventId.Value, SqlDateTimeDateCreated.Value, SqlStringComputerName.Value, SqlStringMessage.Value, enumDateTimeFormat.UTC);
                                // A rejected row does not stop the loop. Only success codes raise
                                // m_intRecordsRetrievedCount, which is reset only when rows came
                                // back.
                                if(intResult == (int)Err.ERROR_SUCCESS)
                                {
                                    m_intRecordsRetrievedCount++;
                                }
                            }
                            m_ulongCalledGetSecRMMDataCount++;
                        }
                    }
                    finally
                    {
                        if (SqlDataReader != null) SqlDataReader.Close();
                    }
                }
            }

            return intResult;
        }

        /// <summary>
        /// Opens and closes once to prove reachability, unless a fetch left the connection open; a
        /// false return with no message means impersonation failed or the connection was never built.
        /// </summary>
        public bool Test()
        {
            bool boolResult = false;

            try
            {
                // MouseNormal in the outer finally restores the cursor however Test exits.
                MouseWait();

                if (m_SqlConnection != null)
                {
                    try
                    {
                        bool boolContinue = true;
                        if (m_boolUseImpersonation == true)
                        {
                            boolContinue = ImpersonateStart(m_stringCurrentSecRMMDataSourceComputerUserId, m_stringCurrentSecRMMDataSourceComputerPassword);
                        }

                        if (boolContinue == true)
                        {
                            // A fetch keeps the shared connection open for the next one, so an open
                            // connection counts as reachable and is left open.
                            if (m_SqlConnection.State == System.Data.ConnectionState.Open)
                            {
                                boolResult = true;
                            }
                            else
                            {
                                // Opened under impersonation when that is enabled, so this checks
                                // the same identity a fetch would use; it is closed again so that
                                // Test leaves the connection as it found it.
                                m_SqlConnection.Open();
                                if (m_SqlConnection.State == System.Data.ConnectionState.Open)
                                {
                                    boolResult = true;
                                    m_SqlConnection.Close();
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ShowConnectionError(e, "Test Connect");
                    }
                    finally
                    {
                        if (m_boolUseImpersonation == true)
                        {
                            ImpersonateStop();
                        }
                    }
                }
            }
            finally
            {
                MouseNormal();
            }

            return boolResult;
        }

        /// <summary>
        /// Rebuilds the connection string text for the message instead of printing the real one,
        /// with the password replaced by asterisks; the integrated-security flag decides which form
        /// is shown.
        /// </summary>
        private void ShowConnectionError(Exception ex, string stringMethod_in)
        {
            if (m_boolIsIntegratedSecurityConnectionString == true)
            {
                m_stringExceptionMessage = String.Format("{0} {1} SqlConnection creation failed:\n" +
                    "{2}\n" +
                    "connection string used:\n" +
                    "Persist Security Info=False;Integrated Security=true;Initial Catalog={3};Server={4};",
                    m_stringRemovableMediaDataProviderSQL, stringMethod_in, ex.Message,
                    m_stringDatabaseName, m_stringCurrentSecRMMDataSourceComputerName);
            }
            else
            {
                m_stringExceptionMessage = String.Format("{0} {1} SqlConnection creation failed:\n" +
                    "{2}\n" +
                    "connection string used:\n" +
                    "Persist Security Info=False;User ID={3};Password={4};Initial Catalog={5};Server={6};",
                    m_stringRemovableMediaDataProviderSQL, stringMethod_in, ex.Message,
                    m_stringCurrentSecRMMDataSourceComputerUserId, m_stringHidePassword, m_stringDatabaseName, m_stringCurrentSecRMMDataSourceComputerName);
            }

            ShowError();
        }
    }
}
