/*
 * Tests CreateEventRecord, which turns an ID, time, computer and message text into a typed record
 * of 25 column values, and Output, which writes one record for a given column set and format. The
 * assertions fix the column layout: 0 event name, 1 time, 2 computer, 3 and 4 user and SID, 5 to
 * 10 device fields, 11 to 16 file and program data, 17 message, 18 to 23 property fields and
 * status, 24 additional info.
 */
using System;
using secRMMParsing;
using Xunit;

namespace Security.Tests.Parsing
{
    public class secRMMEventParsingTests
    {
        /// <summary>
        /// The serial number has a trailing space before its comma, but the expected value has
        /// none, so fields are trimmed.
        /// </summary>
        private const string Device = "Drive: E:, Volume: MYUSB, Desc: USB Disk, SerialNumber: 1234AB , Model: Kingston, InternalID: USBSTOR\\DISK1";

        private static secRMMEventBaseClass Create(long id, params string[] lines)
        {
            // Joins lines with CRLF, giving one field per line, with a fixed time and computer
            // PC1.
            return secRMMEventBaseClass.CreateEventRecord(id, new DateTime(2024, 1, 2, 10, 0, 0), "PC1", string.Join("\r\n", lines));
        }

        [Theory]
        [InlineData("", "Green")]
        [InlineData("Additional Mobile Device Info: {{ MDM sync, NOT PERFORMED }}", "Red")]
        public void Online_ReadsUserAndDevice_AndColoursMobileProblemsRed(string info, string colour)
        {
            // Empty info leaves the row Green, while a mobile line containing NOT PERFORMED turns
            // it Red. Either way the line lands verbatim in column 24.
            var e = Create(400, "Removable media online", Device, "Status: Allowed", "User: DOMAIN\\alice, SID: S-1-5-21-7", info);

            Assert.Equal(new[] { "ONLINE", "PC1", "DOMAIN\\alice", "S-1-5-21-7", "E:", "MYUSB", "USB Disk", "1234AB", "Kingston", "USBSTOR\\DISK1" },
                new[] { e.ListColumValues[0], e.ListColumValues[2], e.ListColumValues[3], e.ListColumValues[4], e.ListColumValues[5], e.ListColumValues[6], e.ListColumValues[7], e.ListColumValues[8], e.ListColumValues[9], e.ListColumValues[10] });
            Assert.Equal(info, e.ListColumValues[24]);
            Assert.Contains("bgcolor=\"" + colour + "\"", e.Output("OnlyRelevantColumns", "html"));
        }

        [Fact]
        public void WriteCompleted_SplitsFilesProgramAndAdditionalInfo()
        {
            // The source and program lines carry extra data after commas, which must be split by
            // label. The CreateFile status is joined with the additional info into column 24.
            var e = Create(402, "Write completed", Device, "Status: ok", "Target File: E:\\a.txt",
                "Source File(s): C:\\docs\\a.txt, Size: 12, LastWriteTime: 01/02/2024 09:00:00",
                "User: DOMAIN\\alice, SID: S-1", "Program: C:\\Windows\\explorer.exe, CreateFile Successful, PID: 42",
                "Additional Event Info: copied");

            Assert.Equal(25, e.ListColumValues.Count);
            Assert.Equal(new[] { "E:\\a.txt", "C:\\docs\\a.txt", "12", "01/02/2024 09:00:00", "C:\\Windows\\explorer.exe", "42" },
                e.ListColumValues.GetRange(11, 6).ToArray());
            Assert.Equal("DOMAIN\\alice", e.ListColumValues[3]);
            Assert.Equal("CreateFile Successful, copied", e.ListColumValues[24]);
        }

        [Theory]
        [InlineData(500L)]
        [InlineData(3221225972L)]
        public void UserAuthorizationFailure_PutsAuthorizedListInMessage(long id)
        {
            // Both IDs give the authorization-failure type. The authorized list line, label
            // included, becomes column 17, and the program PID still reaches column 16.
            var e = Create(id, "Access denied", Device, "Status: denied", "Target File: E:\\a.txt", "Source File(s): C:\\a.txt",
                "User: DOMAIN\\eve, SID: S-2", "Program: C:\\x.exe, PID: 7", "Authorized Users List: DOMAIN\\bob");

            Assert.IsType<secRMMEventUserAuthorizationFailed>(e);
            Assert.Equal("USER AUTHORIZATION", e.ListColumValues[0]);
            Assert.Equal("DOMAIN\\eve", e.ListColumValues[3]);
            Assert.Equal("7", e.ListColumValues[16]);
            Assert.Equal("Authorized Users List: DOMAIN\\bob", e.ListColumValues[17]);
            Assert.Contains("bgcolor=\"Red\"", e.Output("AllColumns", "html"));
        }

        [Theory]
        [InlineData("changed", "New property value: alice\nPrevious property value: bob", "alice", "bob")]
        [InlineData("created", "Property value: alice", "alice", "")]
        [InlineData("cleared", "Previous property value: bob", "", "bob")]
        public void PropertyChange_ShiftsLinesByAction(string action, string valueLines, string value, string previous)
        {
            // The lines after the property name depend on the action: both new and previous
            // values, only a value, or only a previous value. An absent value becomes an empty
            // string.
            var e = Create(700, "Property change", "Administrator: DOMAIN\\admin, SID: S-1-5-32", "Action: secRMM Property " + action,
                "Property name: AuthorizedUsers", valueLines, "Property set for: All devices", "Status: Success", "Additional Event Info: console");

            Assert.Equal(new[] { "AuthorizedUsers", action, value, previous, "All devices", "Success", "console" },
                e.ListColumValues.GetRange(18, 7).ToArray());
            // Relevant-column XML indents fields by four spaces with LF endings. It keeps
            // PreviousPropertyValue in every tested action, even when empty, and leaves out device
            // fields such as Drive.
            string xml = e.Output("OnlyRelevantColumns", "xml");
            Assert.Contains("    <ConfigurationTarget>All devices</ConfigurationTarget>\n", xml);
            Assert.Contains("<PreviousPropertyValue>", xml);
            Assert.DoesNotContain("<Drive>", xml);
        }

        [Theory]
        [InlineData(600L, "Yellow")]
        [InlineData(601L, "Red")]
        public void Licensing_KeepsFirstLineAsMessage(long id, string colour)
        {
            // Only the first line becomes the message, under user SYSTEM; ID 600 is coloured
            // Yellow and 601 Red.
            var e = Create(id, "License expires in 10 days", "second line");

            Assert.Equal(new[] { "LICENSING", "SYSTEM", "License expires in 10 days" },
                new[] { e.ListColumValues[0], e.ListColumValues[3], e.ListColumValues[17] });
            Assert.Contains("bgcolor=\"" + colour + "\"", e.Output("OnlyRelevantColumns", "html"));
        }

        [Theory]
        [InlineData(509L, "USER AUTHORIZATION")]
        [InlineData(512L, "ALLOW BITLOCKER ONLY ACTIVE")]
        public void OneLineMessage_IsSplitOnFieldNames(long id, string name)
        {
            // Every field sits on one line separated by spaces, so columns must come from the
            // field labels, not from line breaks.
            var e = secRMMEventBaseClass.CreateEventRecord(id, DateTime.Now, "PC1",
                "Device blocked. " + Device + " Status: Blocked User: DOMAIN\\alice, SID: S-1 Additional Event Info: not authorized");

            Assert.Equal(new[] { name, "DOMAIN\\alice", "S-1", "E:", "USBSTOR\\DISK1", "not authorized" },
                new[] { e.ListColumValues[0], e.ListColumValues[3], e.ListColumValues[4], e.ListColumValues[5], e.ListColumValues[10], e.ListColumValues[24] });
        }

        [Theory]
        [InlineData(999L)]
        [InlineData(500L)]
        public void UnknownIdOrTooShortMessage_GivesNull(long id)
        {
            // An unknown ID, or ID 500 with too few lines, returns null rather than a partly
            // filled record.
            Assert.Null(Create(id, "Access denied", Device));
        }

        [Fact]
        public void Output_WritesEachFormat()
        {
            // One line with angle brackets and a backslash shows each format's escaping: XML and
            // HTML escape the brackets, JSON doubles the backslash, and CSV leaves both as they
            // are.
            var e = Create(600, "Licence <ends> C:\\x");
            // The time text is taken from the record, so the expectations follow the current
            // culture.
            string time = e.ListColumValues[1];

            Assert.Equal(string.Join(",", e.ListColumValues), e.Output("AllColumns", "csv"));
            // The relevant columns for this type are event, time, computer and message, and the
            // format name matches regardless of case.
            Assert.Equal("LICENSING," + time + ",PC1,Licence <ends> C:\\x", e.Output("OnlyRelevantColumns", "CSV"));
            Assert.Equal("  <secRMMEvent class=\"secRMMEventLicensing\">\n    <Event>LICENSING</Event>\n    <Time>" + time
                + "</Time>\n    <Computer>PC1</Computer>\n    <Message>Licence &lt;ends&gt; C:\\x</Message>\n  </secRMMEvent>\n",
                e.Output("OnlyRelevantColumns", "xml"));
            string html = e.Output("OnlyRelevantColumns", "html");
            // HTML opens with a two-column header row coloured by event and naming the class, then
            // one name and value row per column.
            Assert.StartsWith("<tr>\n<th colspan=\"2\" bgcolor=\"Yellow\">secRMMEventLicensing</th>\n</tr>\n<tr><td>Event</td><td>LICENSING</td></tr>\n", html);
            Assert.EndsWith("<tr><td>Message</td><td>Licence &lt;ends&gt; C:\\x</td></tr>\n", html);
            string json = e.Output("OnlyRelevantColumns", "json");
            Assert.StartsWith("{\"Event\":\"LICENSING\",\"Time\":\"", json);
            Assert.EndsWith("\",\"Computer\":\"PC1\",\"Message\":\"Licence <ends> C:\\\\x\"}", json);
            // An unsupported format yields an empty string, not an exception.
            Assert.Equal("", e.Output("AllColumns", "txt"));
        }

        [Fact]
        public void Output_QuotesCsvValuesAndEscapesJsonStrings()
        {
            // The lines after Zip Contents are appended with LF newlines to the additional program
            // info, which is the last column in the JSON.
            var e = Create(402, "Write completed", Device, "Status: ok", "Target File: E:\\a, b.txt", "Source File(s): C:\\a, b.txt",
                "User: DOMAIN\\alice, SID: S-1", "Program: C:\\x.exe, PID: 42", "Zip Contents: R&D \"1\".txt", "b.txt");

            string csv = e.Output("AllColumns", "csv");
            Assert.Contains(",\"E:\\a, b.txt\",\"C:\\a, b.txt\",", csv);
            Assert.EndsWith(",\"\nZip Contents: R&D \"\"1\"\".txt\nb.txt\"", csv);
            Assert.EndsWith("\"AdditionalProgramInfo\":\"\\u000aZip Contents: R&D \\\"1\\\".txt\\u000ab.txt\"}", e.Output("AllColumns", "json"));
        }

        [Fact]
        public void Json_ConvertsTimeWrittenMonthFirstOnDayFirstCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // en-GB reads dates day first, and day 13 cannot be a month, so a swapped or
                // misparsed time would show. The JSON Time must equal the UTC time formatted in
                // this culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
                var time = new DateTime(2024, 1, 13, 10, 0, 0);
                var e = secRMMEventBaseClass.CreateEventRecord(600, time, "PC1", "License expires in 10 days");

                Assert.Contains("\"Time\":\"" + time.ToUniversalTime().ToString() + "\"", e.Output("AllColumns", "json"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Theory]
        [InlineData(500L)]
        [InlineData(501L)]
        [InlineData(502L)]
        [InlineData(504L)]
        [InlineData(505L)]
        [InlineData(506L)]
        [InlineData(511L)]
        [InlineData(515L)]
        public void AuthorizationFailure_ShowsAuthorizedListAsRelevantColumn(long id)
        {
            // Each of these IDs puts the authorized list line into the relevant-column Message.
            var e = Create(id, "Access denied", Device, "Status: denied", "Target File: E:\\a.txt", "Source File(s): C:\\a.txt",
                "User: DOMAIN\\eve, SID: S-2", "Program: C:\\x.exe, PID: 7", "Authorized List: C:\\ok.exe");

            Assert.Contains("<Message>Authorized List: C:\\ok.exe</Message>", e.Output("OnlyRelevantColumns", "xml"));
        }

        [Fact]
        public void Generic_OutputsEveryFilledColumn()
        {
            // A generic record filled with 25 values writes all of them in its relevant-column
            // CSV, unlike typed records, which keep only a subset.
            var e = new secRMMEventGeneric(0, DateTime.Now, "PC1", "m");
            string[] values = new string[25];
            for (int i = 0; i < 25; i++) { values[i] = "v" + i; }
            e.Fill(values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7], values[8], values[9], values[10], values[11], values[12],
                values[13], values[14], values[15], values[16], values[17], values[18], values[19], values[20], values[21], values[22], values[23], values[24]);

            Assert.Equal(string.Join(",", values), e.Output("OnlyRelevantColumns", "csv"));
        }
    }
}
