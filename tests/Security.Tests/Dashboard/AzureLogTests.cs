/*
 * Drives the Azure Log provider and the Azure authentication class entirely through reflection,
 * against hand-built data instead of the service. Providers come from NewAzureLogProvider and
 * private members are reached through Invoke. Tests that change process-wide state, such as the
 * current culture or a static URL field, put it back in a finally block so later tests see the
 * original.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using secRMMRemovableMediaDashboard;
using Xunit;

namespace Security.Tests.Dashboard
{
    /// <summary>
    /// The Azure Log provider and the Azure sign-in without the service: the query text, the rows of a
    /// query response, the stored tokens, a token request that gets no answer.
    /// </summary>
    public class AzureLogTests
    {
        /// <summary>
        /// Looked up by full name because the type is not public; if that name changes, GetType
        /// returns null and every test using this field fails inside Invoke.
        /// </summary>
        private static readonly Type m_TypeAzureAuthentication = typeof(RemovableMediaDataProviderAzureLog).Assembly.GetType("secRMMAzureAuthentication.AzureAuthentication");

        /// <summary>
        /// The constructor reads the debug flag through the WPF settings window, so the provider is
        /// made without it; with no event to dispose, its finalizer is not run.
        /// </summary>
        private static RemovableMediaDataProviderAzureLog NewAzureLogProvider()
        {
            RemovableMediaDataProviderAzureLog l_RemovableMediaDataProviderAzureLog = (RemovableMediaDataProviderAzureLog)FormatterServices.GetUninitializedObject(typeof(RemovableMediaDataProviderAzureLog));
            GC.SuppressFinalize(l_RemovableMediaDataProviderAzureLog);
            return l_RemovableMediaDataProviderAzureLog;
        }

        private static object Invoke(Type Type_in, object object_in, string stringMethod_in, params object[] objectArguments_in)
        {
            // Searches instance and static, public and non-public members by name, and static
            // methods are called with a null target. An overloaded name makes GetMethod throw an
            // ambiguity exception.
            return Type_in.GetMethod(stringMethod_in, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(object_in, objectArguments_in);
        }

        [Fact]
        public void QueryBoundIsMonthDayYearWhateverTheCulture()
        {
            CultureInfo l_CultureInfo = CultureInfo.CurrentCulture;
            try
            {
                // German formats dates day-first with dots, so a bound formatted by the current
                // culture would not match the pattern.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");

                // The query must end with datetime("...") holding two-digit, two-digit and
                // four-digit date parts separated by slashes, then a two-digit hh:mm:ss time.
                Assert.Matches("datetime\\(\"\\d\\d/\\d\\d/\\d{4} \\d\\d:\\d\\d:\\d\\d\"\\)$", (string)Invoke(typeof(RemovableMediaDataProviderAzureLog), NewAzureLogProvider(), "GetQuery"));
            }
            finally
            {
                CultureInfo.CurrentCulture = l_CultureInfo;
            }
        }

        /// <summary>
        /// A query response as the service sends it: each row a JSON array of the secRMM_CL values.
        /// </summary>
        [Fact]
        public void RowsKeepValuesWithCommasBracketsAndBackslashes()
        {
            string[] l_stringaColumns = { "TenantId", "SourceSystem", "MG", "ManagementGroupName", "TimeGenerated", "Computer", "RawData", "Event_s", "Time_s", "User_s", "UserSID_s", "Drive_s", "Volume_s", "DeviceDescription_s", "SerialNumber_s", "Model_s", "InternalID_s", "TargetFile_s", "SourceFile_s", "SourceFileSize_s", "SourceFileLastWrite_s", "ProgramName_s", "ProgramPID_s", "Message", "PropertyName_s", "PropertyAction_s", "PropertyValue_s", "PreviousPropertyValue_s", "ConfigurationTarget_s", "PropertyOperationStatus_s", "AdditionalProgramInfo_s", "Type", "_ResourceId" };
            // Builds one JSON array row. Computer and TargetFile_s take the arguments, Message
            // gets a value with a comma and brackets, and every other column holds its own name,
            // which the _ResourceId check relies on.
            Func<string, string, string> l_Row = (stringComputer_in, stringTargetFile_in) => "[" + string.Join(",", l_stringaColumns.Select(column => "\"" + (column == "Computer" ? stringComputer_in : column == "TargetFile_s" ? stringTargetFile_in : column == "Message" ? "Copied a, b [1]" : column) + "\"")) + "]";
            // Backslashes are doubled for JSON escaping, so after decoding each path holds single
            // backslashes, as the assertion expects.
            string l_stringJSON = "{\"tables\":[{\"name\":\"PrimaryResult\",\"columns\":[" + string.Join(",", l_stringaColumns.Select(column => "{\"name\":\"" + column + "\",\"type\":\"string\"}"))
                + "],\"rows\":[" + l_Row("PC1", "E:\\\\a, b [1].txt") + "," + l_Row("PC2", "E:\\\\c.txt") + "]}]}";
            RemovableMediaDataProviderAzureLog l_RemovableMediaDataProviderAzureLog = NewAzureLogProvider();
            // ParseRowData works on the private fields, so both the raw JSON and its deserialized
            // object are set there, and the rows are read back from that same object afterwards.
            RemovableMediaDataProviderAzureLog.AzureLogAnalyticsData l_AzureLogAnalyticsData = (RemovableMediaDataProviderAzureLog.AzureLogAnalyticsData)new DataContractJsonSerializer(typeof(RemovableMediaDataProviderAzureLog.AzureLogAnalyticsData)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(l_stringJSON)));
            typeof(RemovableMediaDataProviderAzureLog).GetField("m_stringJSONAzureLogAnalyticsData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(l_RemovableMediaDataProviderAzureLog, l_stringJSON);
            typeof(RemovableMediaDataProviderAzureLog).GetField("m_AzureLogAnalyticsData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(l_RemovableMediaDataProviderAzureLog, l_AzureLogAnalyticsData);

            Invoke(typeof(RemovableMediaDataProviderAzureLog), l_RemovableMediaDataProviderAzureLog, "ParseRowData");

            RemovableMediaDataProviderAzureLog.RowsData[] l_RowsData = l_AzureLogAnalyticsData.tables[0].rows.ToArray();
            Assert.Equal(new[] { "E:\\a, b [1].txt", "E:\\c.txt" }, l_RowsData.Select(row => row.TargetFile_s));
            Assert.Equal(new[] { "PC1", "PC2" }, l_RowsData.Select(row => row.Computer));
            Assert.All(l_RowsData, row => Assert.Equal("Copied a, b [1]", row.Message));
            Assert.All(l_RowsData, row => Assert.Equal("_ResourceId", row._ResourceId));
        }

        [Fact]
        public void AFreshTokenReplacesTheOneStoredForItsResource()
        {
            // The token store is static and keyed by resource, so the second call must replace the
            // first rather than sit beside it.
            Invoke(m_TypeAzureAuthentication, null, "SetAccessToken", "https://resource.example/", "expired");
            Invoke(m_TypeAzureAuthentication, null, "SetAccessToken", "https://resource.example/", "fresh");

            Assert.Equal("fresh", Invoke(m_TypeAzureAuthentication, null, "GetAccessToken", "https://resource.example/"));
        }

        /// <summary>
        /// The authority points at a closed port of this computer, so the request fails with no
        /// HTTP response, as on a timeout or a name that does not resolve.
        /// </summary>
        [Fact]
        public void TokenRequestWithoutAnyAnswerFailsWithAMessage()
        {
            // The private static URL is saved first and restored in finally; otherwise later tests
            // in the process would send requests to the closed port.
            FieldInfo l_FieldInfoUrl = m_TypeAzureAuthentication.GetField("m_stringUrlOAuth1", BindingFlags.Static | BindingFlags.NonPublic);
            object l_objectUrl = l_FieldInfoUrl.GetValue(null);
            try
            {
                l_FieldInfoUrl.SetValue(null, "http://127.0.0.1:1/{0}");
                m_TypeAzureAuthentication.GetField("m_stringAzureTenantId").SetValue(null, "tenant");

                // Failure is reported by a false return, not an exception. The reason is left in
                // the static error message under the prefix of the path that got no response.
                Assert.False((bool)Invoke(m_TypeAzureAuthentication, null, "GetAccessTokenForResourceUsingUserIdPasswordV2", "https://resource.example/", "token"));
                Assert.StartsWith("HttpWebResponse(2): ", (string)m_TypeAzureAuthentication.GetField("m_stringErrorMessage").GetValue(null));
            }
            finally
            {
                l_FieldInfoUrl.SetValue(null, l_objectUrl);
            }
        }
    }
}
