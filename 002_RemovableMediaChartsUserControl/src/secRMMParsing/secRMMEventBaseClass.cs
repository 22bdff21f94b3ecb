using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace secRMMParsing
{
    using System.Drawing;

    [Serializable]
    public abstract class secRMMEventBaseClass : secRMMEventInterface
    {
        #region Private Member Fields

        public long m_longInstanceId;
        protected DateTime m_DateTimeGenerated;
        protected string m_stringMachineName;
        protected string m_stringMessage;

        // optimization for searching the event message - perform pre-processing of the event message once (e.g. into lines) since we access these multiple times
        protected string[] m_ArrayOfMessageLines;
        protected const int m_intLineForDevice = 1;
        private const int m_intLineForZipData = 7;
        private const string m_stringSIDKeyword = ", SID: ";
        private const string m_stringDriveKeyword = "Drive";

        // newly added in version 3.1 for "Common Device Properties Redefined"
        private const string m_stringVolumeKeyword = "Volume";
        private const string m_stringDescriptionKeyword = "Desc";
        private const string m_stringSerialNumberKeyword = "SerialNumber";
        private const string m_stringModelKeyword = "Model";
        private const string m_stringInternalIDKeyword = "InternalID";
        private const string m_stringDeviceRegExPatternLogicalDisk = "^Drive\\:\\s(.)\\:\\,\\sVolume\\:\\s(.*?)\\,\\sDesc\\:\\s(.*?)\\,\\sSerialNumber\\:\\s(.*?)\\,\\sModel\\:\\s(.*?)\\,\\sInternalID\\:\\s(.*?)$";
        private const string m_stringDeviceRegExPatternWPD = "^Drive\\:\\s(.*)\\,\\sVolume\\:\\s(.*?)\\,\\sDesc\\:\\s(.*?)\\,\\sSerialNumber\\:\\s(.*?)\\,\\sModel\\:\\s(.*?)\\,\\sInternalID\\:\\s(.*?)$";
        private const string m_stringDeviceRegExPatternPreVersion3_1 = "^Drive\\:\\s(.)\\:\\,\\sVolume\\:\\s(.*?)\\,\\sDesc\\:\\s(.*?)\\,\\sSerialNumber\\:\\s(.*?)\\,\\sModel\\:\\s(.*?)$";
        private const string m_stringSourceFileSizeKeyword = ", Size: ";
        private const string m_stringSourceFileLastWriteTimeKeyword = ", LastWriteTime: ";
        private const string m_stringPIDKeyword = ", PID: ";
        public const string m_stringZipKeyword = "Zip Contents";
        private const string m_stringParsingErrorLogFile = "secRMMEventBaseClassParsingErrors.txt";

        // workspace of fields to actually export in XML or CSV format
        private List<string> m_ListColumValues = new List<string>(5);

        // Operations that perform secondary processing acting on fields above.
        private string m_stringProgramAdditionalInfo;
        private StringBuilder m_StringBuilder;

        #endregion

        #region Public Member Fields

        // public so that the Query object can look at parsed data
        public List<string> ListColumValues
        {
            get { return m_ListColumValues; }
            set { m_ListColumValues = value; }
        }
        // this is logically read-only
        public long longInstanceId
        {
            get { return m_longInstanceId; }
        }
        // so we can re-set the time in the case of older log entries during a Query
        public DateTime DateTimeGenerated
        {
            get { return m_DateTimeGenerated; }
            set { m_DateTimeGenerated = value; }
        }
        // this is logically read-only
        public string stringMachineName
        {
            get { return m_stringMachineName; }
        }
        // this is logically read-only
        public string stringMessage
        {
            get { return m_stringMessage; }
        }

        #endregion

        #region Public methods

        // Member method used for parsing - each event instance can override.
        public abstract void AddUnCommonData();

        // Each event instance reports which columns are relevant to it.
        public abstract bool SupportsColumn(int intColumnNumber_in);

        /// <summary>
        /// Parse an event based on its ID and reported message.
        /// </summary>
        /// <param name="longId_in">Event ID</param>
        /// <param name="DateTimeCreated_in">Last WriteTime of the event</param>
        /// <param name="stringMachineName_in">Name of the computer (Client PC or Server) where the event occurred</param>
        /// <param name="stringMessage_in">Syslog message as reported for the event computer (Client PC or Server) where the event occurred</param>
        /// <returns>Event record object or null if not successful.</returns>
        public static secRMMEventBaseClass CreateEventRecord(long longId_in, DateTime DateTimeCreated_in, string stringMachineName_in, string stringMessage_in)
        {
            secRMMEventBaseClass EventRecord = null;
            try
            {
                // Each event ID maps to one record type. An ID not listed here leaves the record
                // null, which is then returned as it is without logging.
                switch (longId_in)
                {
                    case 300:
                    case 301:
                    case 302:
                    case 303:
                    case 304:
                    case 305:
                    case 306:
                    case 307:
                    case 308:
                    case 309:
                        EventRecord = new secRMMEventExternal(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 400:
                        EventRecord = new secRMMEventOnline(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 401:
                        EventRecord = new secRMMEventWriteStart(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 402:
                        EventRecord = new secRMMEventWriteCompleted(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 403:
                        EventRecord = new secRMMEventOffline(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    // This ID is handled the same way as 500.
                    case 3221225972:
                    case 500:
                        EventRecord = new secRMMEventUserAuthorizationFailed(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 501:
                        EventRecord = new secRMMEventProgramAuthorizationFailed(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 502:
                        EventRecord = new secRMMEventSerialNumberAuthorizationFailedWrite(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 503:
                        EventRecord = new secRMMEventUnknownSourceFailed(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 504:
                        EventRecord = new secRMMEventSourceDirectoryAuthorizationFailed(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 505:
                        EventRecord = new secRMMEventSourceFileExtensionAuthorizationFailed(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 506:
                        EventRecord = new secRMMEventInternalIdAuthorizationFailed(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 507:
                        EventRecord = new secRMMEventSerialNumberAuthorizationFailedOnline(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 508:
                        EventRecord = new secRMMEventInternalIdAuthorizationFailedOnline(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 509:
                        EventRecord = new secRMMEventUserIdAuthorizationFailedOnline(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 510:
                        EventRecord = new secRMMEventBlockCdDvdWritesFailedOnline(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 511:
                        EventRecord = new secRMMEventBlockCdDvdWritesFailedWrite(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 512:
                        EventRecord = new secRMMEventAllowBitLockerOnlyAuthorizationFailedOnline(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 513:
                        EventRecord = new secRMMEventAllowBitLockerOnlyAuthorizationFailedWrite(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 514:
                        EventRecord = new secRMMEventBlockProgramsOnDevice(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 515:
                        EventRecord = new secRMMEventAllowRMSFilesOnly(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 600:
                    case 601:
                        EventRecord = new secRMMEventLicensing(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 700:
                        EventRecord = new secRMMEventSetProperty(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 701:
                        EventRecord = new secRMMEventConfiguration(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 800:
                    case 801:
                    case 802:
                    case 803:
                    case 804:
                    case 805:
                    case 806:
                    case 807:
                    case 808:
                    case 809:
                    case 810:
                    case 811:
                    case 812:
                    case 813:
                    case 814:
                        EventRecord = new secRMMEventSafeCopy(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 900:
                        EventRecord = new secRMMEventMDMApplicationInstalled(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                    case 901:
                        EventRecord = new secRMMEventMDMApplicationUnInstalled(longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in);
                        break;
                }
                // Common columns (time, computer) must be added before the event-specific ones so
                // that list positions match FieldOffset. Event is already added by the
                // constructor.
                if (EventRecord != null)
                {
                    EventRecord.AddCommonData();
                    EventRecord.AddUnCommonData();
                }
            }
            catch (Exception ex)
            {
                // Any parse failure is appended to a text file in the current working directory
                // and null is returned, so the caller must handle a null record. The fields are
                // separated by '~', and the message may itself contain line breaks.
                EventRecord = null;
                using (StreamWriter writer = File.AppendText(m_stringParsingErrorLogFile))
                {
                    writer.WriteLine(string.Format("{0}~{1}~{2}~{3}", longId_in, DateTimeCreated_in, stringMachineName_in, stringMessage_in));
                    writer.WriteLine(ex.Message);
                    writer.Write("\r\n");
                }
            }
            return EventRecord;
        }

        // Constructor
        public secRMMEventBaseClass(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in, string stringEventName_in)
        {
            // copy general arguments
            m_longInstanceId = longInstanceId_in;
            m_DateTimeGenerated = DateTimeGenerated_in;
            m_stringMachineName = stringMachineName_in;
            m_stringMessage = stringMessage_in;

            // The first column is the event name;
            AddValue(stringEventName_in, FieldOffset.Event);

            // split into individual lines
            this.m_ArrayOfMessageLines = m_stringMessage.Split('\n');

            // this is to handle the case of message that is not split into multiple lines - use the field names of the log entry to split into lines.
            if (m_ArrayOfMessageLines.Length == 1)
            {
                this.PerformMessageSplit();
            }

            for (int intLineIndex = 0; intLineIndex < m_ArrayOfMessageLines.Length; intLineIndex++)
            {
                // Messages split on '\n' alone keep the '\r' from "\r\n" endings, which is removed
                // here so that line comparisons and the exported values stay clean.
                if (m_ArrayOfMessageLines[intLineIndex].EndsWith("\r"))
                {
                    m_ArrayOfMessageLines[intLineIndex] = m_ArrayOfMessageLines[intLineIndex].Replace("\r", "");
                }
            }
        }

        // private helper to split into multiple lines for specific events, due to what seems like an error in the way the driver sends the information to the event logging service
        // it seems that if we attempt the entire format string as below:
        // "Authorized Users List: {0}\nAuthorized Programs List: {1}\nAuthorized Serial Numbers List: {2}\nDevice: {3}\nStatus: {4}
        // only a part of the string gets passed to the event logging.
        private void PerformMessageSplit()
        {
            // insert a new line before all the fields, except the last one that we insert after.
            for (int intFieldIndex = 0; intFieldIndex < m_MessageSplitFields.Length - 1; intFieldIndex++)
            {
                // Every field label except the last gets a newline in front of it, so each label
                // starts a new line when the message is split on '\n'. Labels that are substrings
                // of others are each prefixed, so "Property value: " inside "New property value: "
                // also gets a newline before it.
                m_stringMessage = m_stringMessage.Replace(m_MessageSplitFields[intFieldIndex], "\n" + m_MessageSplitFields[intFieldIndex]);
            }
            // The last entry in the split table ends a field rather than starting one, so its
            // newline goes after it.
            m_stringMessage = m_stringMessage.Replace(m_MessageSplitFields[m_MessageSplitFields.Length - 1], m_MessageSplitFields[m_MessageSplitFields.Length - 1] + "\n");

            // split into individual lines
            this.m_ArrayOfMessageLines = m_stringMessage.Split('\n');
            for (int intLineIndex = 0; intLineIndex < this.m_ArrayOfMessageLines.Length; intLineIndex++)
            {
                // TrimEnd removes the spaces that were before the inserted newlines, along with
                // any '\r'.
                this.m_ArrayOfMessageLines[intLineIndex] = this.m_ArrayOfMessageLines[intLineIndex].TrimEnd();
            }
        }

        // Add a single property that is already encoded in a string.  This method is used almost internally in AddUnCommonData()
        protected bool AddValue(string stringValue_in, FieldOffset FieldOffset_in)
        {
            bool bBreakConstruction = true;

            this.ListColumValues.Add(stringValue_in);
            // The list is zero-based and FieldOffset is one-based, so after adding a value the
            // count should equal that value's offset. For example, the third AddValue call gives a
            // count of 3, which is FieldOffset.Computer. Values must be added in enum order, with
            // no gaps, for the columns to line up with GetColumnName.
            if (this.m_ListColumValues.Count != (int)FieldOffset_in)
            {
                string stringInvestigate = "stop at " + stringValue_in;
            }

            return bBreakConstruction;
        }

        /// <summary>
        /// Called after instantiation of the class.  This method is used after instantiation
        /// of the class instance.
        /// It calls a virtual method to add event-specific parsing.
        /// </summary>
        public void AddCommonData()
        {
            // secRMMEvent adds some fields common to all events:
            AddValue(string.Format("{0:MM/dd/yyyy HH:mm:ss}", m_DateTimeGenerated).Trim(), FieldOffset.Time);
            AddValue(m_stringMachineName, FieldOffset.Computer);
        }

        /// <summary>
        /// Helper method that an event instance calls to handle parsing of User related data.
        /// </summary>
        /// <param name="stringData_in">The line that contains User property</param>.
        protected void ProcessUserData(string stringData_in)
        {
            // parse retrieving user and SID
            string stringUserFinal = stringData_in.Replace("User: ", "").Replace("User(s): ", "").Replace("Administrator: ", "");

            string stringSID = null;
            // Everything after ", SID: " is the SID and everything before it is the user. Without
            // the keyword, the SID column is an empty string.
            int intIndexOfSIDKeyword = stringUserFinal.IndexOf(m_stringSIDKeyword);
            if (intIndexOfSIDKeyword != -1)
            {
                stringSID = stringUserFinal.Substring(intIndexOfSIDKeyword + m_stringSIDKeyword.Length);
                stringUserFinal = stringUserFinal.Substring(0, intIndexOfSIDKeyword);
            }
            else
            {
                stringSID = "";
            }

            // parsing "User: DOMAIN\user BitLocker Hypervisor: ..."
            int intIndexOfBitLocker = stringUserFinal.IndexOf("BitLocker");
            if (intIndexOfBitLocker != -1)
            {
                stringUserFinal = stringUserFinal.Substring(0, intIndexOfBitLocker);
            }

            // parsing "User: DOMAIN\user Hypervisor: ..."
            int intIndexOfHypervisor = stringUserFinal.IndexOf("Hypervisor:");
            if (intIndexOfHypervisor != -1)
            {
                stringUserFinal = stringUserFinal.Substring(0, intIndexOfHypervisor);
            }

            // parsing "User: DOMAIN\user Device mounted on: ..."
            int intIndexOfDeviceMountedOn = stringUserFinal.IndexOf("Device mounted on:");
            if (intIndexOfDeviceMountedOn != -1)
            {
                stringUserFinal = stringUserFinal.Substring(0, intIndexOfDeviceMountedOn);
            }

            // This compares the raw input, so only a line that is exactly the "User(s): " label
            // maps to "NONE".
            if (stringData_in != "User(s): ")
            {
                this.AddValue(stringUserFinal, FieldOffset.User);
            }
            else
            {
                this.AddValue("NONE", FieldOffset.User);
            }

            // The SID is added after the user because FieldOffset.UserSID follows
            // FieldOffset.User.
            this.AddValue(stringSID, FieldOffset.UserSID);
        }

        /// <summary>
        /// Helper method that an event instance calls to handle parsing of device related data.
        /// </summary>
        /// <param name="stringData_in">The line that contains Device property</param>.
        protected void ProcessDeviceData(string stringData_in)
        {
            string stringDrive = null;
            string stringVolume = null;
            string stringDeviceDescription = null;
            string stringSerialNumber = null;
            string stringDeviceModel = null;
            string stringDeviceInstanceId = null;

            // The patterns are tried from most specific to least. First comes the single-letter
            // drive form. If that fails, the drive can be any text, as with WPD devices. Last is
            // the form without InternalID. If none match, all device columns are empty strings.
            var rx = new Regex(m_stringDeviceRegExPatternLogicalDisk);
            Match match = rx.Match(stringData_in);
            if (match.Success) // 3.1 and subsequent
            {
                // Group 0 is the whole match, so the six captures start at group 1, in the order
                // drive, volume, description, serial, model and internal ID.
                int index = 1; // group[0] is the full string matched, use group[1].
                stringDrive = match.Groups[index++].ToString();
                stringVolume = match.Groups[index++].ToString();
                // remove the "," and space" that is appended by the driver
                if (stringVolume.Trim().EndsWith(","))
                {
                    stringVolume = stringVolume.Trim().Substring(0, stringVolume.Trim().Length - 1);
                }
                stringDeviceDescription = match.Groups[index++].ToString();
                stringSerialNumber = match.Groups[index++].ToString();
                stringDeviceModel = match.Groups[index++].ToString();
                stringDeviceInstanceId = match.Groups[index++].ToString();
            }
            else // WPD devices do not report a single drive letter
            {
                rx = new Regex(m_stringDeviceRegExPatternWPD);
                match = rx.Match(stringData_in);
                if (match.Success) // 3.1 and subsequent
                {
                    int index = 1; // group[0] is the full string matched, use group[1].
                    stringDrive = match.Groups[index++].ToString();
                    stringVolume = match.Groups[index++].ToString();
                    // remove the "," and space" that is appended by the driver
                    if (stringVolume.Trim().EndsWith(","))
                    {
                        stringVolume = stringVolume.Trim().Substring(0, stringVolume.Trim().Length - 1);
                    }
                    stringDeviceDescription = match.Groups[index++].ToString();
                    stringSerialNumber = match.Groups[index++].ToString();
                    stringDeviceModel = match.Groups[index++].ToString();
                    stringDeviceInstanceId = match.Groups[index++].ToString();
                }
                else
                {
                    rx = new Regex(m_stringDeviceRegExPatternPreVersion3_1);
                    match = rx.Match(stringData_in);
                    if (match.Success) // Version 3.0.4 and prior: no instance ID
                    {
                        int index = 1; // group[0] is the full string matched, use group[1].
                        stringDrive = match.Groups[index++].ToString();
                        stringVolume = match.Groups[index++].ToString();
                        // remove the "," and space" that is appended by the driver
                        if (stringVolume.Trim().EndsWith(","))
                        {
                            stringVolume = stringVolume.Trim().Substring(0, stringVolume.Trim().Length - 1);
                        }
                        stringDeviceDescription = match.Groups[index++].ToString();
                        stringSerialNumber = match.Groups[index++].ToString();
                        stringDeviceModel = match.Groups[index++].ToString();
                        // This format has no instance ID, so an empty value keeps the InternalID
                        // column in place.
                        stringDeviceInstanceId = "";
                    }
                    else
                    {
                        stringDrive = "";
                        stringVolume = "";
                        stringDeviceDescription = "";
                        stringSerialNumber = "";
                        stringDeviceModel = "";
                        stringDeviceInstanceId = "";
                    }
                }
            }

            // trim the drive and add ':' if it is missing (e.g. when mounting a zip file).
            stringDrive = stringDrive.Trim();
            // A drive value such as "E" becomes "E:". An empty drive stays empty, and "E:" is left
            // as it is.
            if (stringDrive.Length > 0 && !stringDrive.EndsWith(":"))
            {
                stringDrive = stringDrive + ":"; // add the colon
            }

            if (!string.IsNullOrEmpty(stringSerialNumber))
            {
                stringSerialNumber = stringSerialNumber.Trim();
            }
            // All six device columns are always added, even when empty, so later offsets do not
            // shift.
            this.AddValue(stringDrive, FieldOffset.Drive);
            this.AddValue(stringVolume, FieldOffset.Volume);
            this.AddValue(stringDeviceDescription, FieldOffset.DeviceDescription);
            this.AddValue(stringSerialNumber, FieldOffset.SerialNumber);
            this.AddValue(stringDeviceModel, FieldOffset.Model);
            this.AddValue(stringDeviceInstanceId, FieldOffset.InternalID);
        }

        /// <summary>
        /// Helper method that an event instance calls to handle parsing of file related data.
        /// </summary>
        /// <param name="stringTargetFile_in">The line that contains Target File property</param>.
        /// <param name="stringSourceFile_in">The line that contains Source File(s) property</param>.
        protected void ProcessFilesData(string stringTargetFile_in, string stringSourceFile_in)
        {
            string stringTargetFileFinal = stringTargetFile_in.Replace("Target File: ", "");

            // parse retrieving source file, size and last write time
            string stringSourceFinal = stringSourceFile_in.Replace("Source File(s): ", "");
            string stringSourceSize = null;

            int intSizeKeywordIndex = stringSourceFinal.IndexOf(m_stringSourceFileSizeKeyword);
            string stringSourceFileLastWriteTime = null;
            int intLastWriteTimeKeywordIndex = stringSourceFinal.IndexOf(m_stringSourceFileLastWriteTimeKeyword);
            // Size and last-write time are split out only when both keywords are present. Size is
            // the text between ", Size: " and ", LastWriteTime: ". For example, "a.txt, Size: 12,
            // LastWriteTime: t" gives "a.txt", "12" and "t".
            if (intSizeKeywordIndex != -1 && intLastWriteTimeKeywordIndex != -1)
            {
                // This assumes ", Size: " comes before ", LastWriteTime: ". If the order is
                // reversed, the computed length is negative and Substring throws, which
                // CreateEventRecord logs.
                stringSourceSize = stringSourceFinal.Substring(intSizeKeywordIndex + m_stringSourceFileSizeKeyword.Length, intLastWriteTimeKeywordIndex - (intSizeKeywordIndex + m_stringSourceFileSizeKeyword.Length));
                stringSourceFileLastWriteTime = stringSourceFinal.Substring(intLastWriteTimeKeywordIndex + m_stringSourceFileLastWriteTimeKeyword.Length);
                stringSourceFinal = stringSourceFinal.Substring(0, intSizeKeywordIndex);
            }
            else
            {
                // With no size or time data, the whole remainder is kept as the source file name
                // and the two columns are empty.
                stringSourceSize = "";
                stringSourceFileLastWriteTime = "";
            }

            this.AddValue(stringTargetFileFinal, FieldOffset.TargetFile);
            this.AddValue(stringSourceFinal, FieldOffset.SourceFile);
            this.AddValue(stringSourceSize, FieldOffset.SourceFileSize);
            this.AddValue(stringSourceFileLastWriteTime, FieldOffset.SourceFileLastWrite);
        }

        /// <summary>
        /// Helper method that an event instance calls to handle parsing of Program.
        /// </summary>
        /// <param name="stringData_in">The line that contains Program property</param>.
        protected void ProcessProgramData(string stringData_in)
        {
            // parse retrieving program and PID
            string stringFinal = stringData_in.Replace("Program: ", "");

            string stringProgramPID = null;
            // The PID is taken from after ", PID: " to the end of the line. It is removed first,
            // so the ", " search below does not catch it.
            int intIndexOfPIDKeyword = stringFinal.IndexOf(m_stringPIDKeyword);
            if (intIndexOfPIDKeyword != -1)
            {
                stringProgramPID = stringFinal.Substring(intIndexOfPIDKeyword + m_stringPIDKeyword.Length);
                stringFinal = stringFinal.Substring(0, intIndexOfPIDKeyword);
            }
            else
            {
                stringProgramPID = "";
            }

            // if the program is suffixed with , XYZ, where XYZ is additional info, strip it off.
            // ex: Program: C:\Path\To\Program\PROGRAM.EXE, CreateFile for file C:\Path\To\File.txt Successful, PID: 1234
            int intIndexOfProgramPropertyInfoKeyword = stringFinal.IndexOf(", ");
            if (intIndexOfProgramPropertyInfoKeyword != -1)
            {
                // The info is kept in a field rather than added as a column. It is written only
                // later, by ProcessAdditionalInfoData, at the last offset.
                this.m_stringProgramAdditionalInfo = stringFinal.Substring(intIndexOfProgramPropertyInfoKeyword + 2);
                stringFinal = stringFinal.Substring(0, intIndexOfProgramPropertyInfoKeyword);
            }
            else
            {
                this.m_stringProgramAdditionalInfo = "";
            }

            // for these events, zip contents may follow on the subsequent lines of the message.
            if (m_longInstanceId == 401 || m_longInstanceId == 402 || m_longInstanceId == 500 || m_longInstanceId == 501 || m_longInstanceId == 502 || m_longInstanceId == 503 || m_longInstanceId == 504 || m_longInstanceId == 505 || m_longInstanceId == 506 || m_longInstanceId == 511 || m_longInstanceId == 513 || m_longInstanceId == 515)
            {
                // The zip listing is recognized only when it starts on line 7 (zero-based). From
                // there, every remaining line is appended to the additional info, each one
                // prefixed with a newline.
                if (this.m_ArrayOfMessageLines.Length - 1 >= m_intLineForZipData && this.m_ArrayOfMessageLines[m_intLineForZipData].IndexOf(m_stringZipKeyword) != -1)
                {
                    // All lines from the zip line to the end of the message are taken, including
                    // lines that are empty.
                    for (int intLineIndex = m_intLineForZipData; intLineIndex < this.m_ArrayOfMessageLines.Length; intLineIndex++)
                    {
                        this.m_stringProgramAdditionalInfo = this.m_stringProgramAdditionalInfo + "\n" + this.m_ArrayOfMessageLines[intLineIndex];
                    }
                }
            }


            // Name and PID are added after any zip info is gathered, because that info is kept in
            // the field and not in the column list.
            this.AddValue(stringFinal, FieldOffset.ProgramName);
            this.AddValue(stringProgramPID, FieldOffset.ProgramPID);
        }

        /// <summary>
        /// Helper method that an event instance calls to handle parsing of messages supplied directly by an external program.
        /// </summary>
        /// <param name="stringData_in">The line that contains Message property</param>.
        protected void ProcessMessageData(string stringData_in)
        {
            this.AddValue(stringData_in, FieldOffset.Message);
        }

        /// <summary>
        /// Helper method that an event instance calls to handle parsing of Property and Configuration information.
        /// </summary>
        /// <param name="stringPropertyName_in">The line that contains Property name property</param>.
        /// <param name="stringPropertyAction_in">The line that contains Action property</param>.
        /// <param name="stringPropertyValue_in">The line that contains Property value property</param>.
        /// <param name="stringPreviousPropertyValue_in">The line that contains Previous Property value property</param>.
        /// <param name="stringPropertyTarget_in">The line that contains Property target property</param>.
        /// <param name="stringPropertyOperationStatus_in">The line that contains Operation status property</param>.
        protected void ProcessPropertyAndConfigurationData(string stringPropertyName_in, string stringPropertyAction_in, string stringPropertyValue_in, string stringPreviousPropertyValue_in, string stringPropertyTarget_in, string stringPropertyOperationStatus_in)
        {
            this.AddValue(stringPropertyName_in, FieldOffset.PropertyName);
            this.AddValue(stringPropertyAction_in, FieldOffset.PropertyAction);
            this.AddValue(stringPropertyValue_in, FieldOffset.PropertyValue);
            this.AddValue(stringPreviousPropertyValue_in, FieldOffset.PreviousPropertyValue);
            this.AddValue(stringPropertyTarget_in, FieldOffset.ConfigurationTarget);
            this.AddValue(stringPropertyOperationStatus_in, FieldOffset.PropertyOperationStatus);
        }

        // look for and extract the field containing the additional information for an event as indicated by the tag
        // multiple entries can be present in a single tagged list; the following lines are appended.
        protected string PreProcessAdditionalInfoData(int intLineForAdditionalEventInfo_in, string stringAdditionalEventInfoTag_in)
        {
            string stringAdditionalInfo = null;
            // This returns null when the line index is past the end, or when the tag line is
            // missing and no non-empty lines follow. Once the index is in range, every later
            // non-empty line is appended even if the tag was not found.
            if (intLineForAdditionalEventInfo_in < this.m_ArrayOfMessageLines.Length)
            {
                // The tag is found and removed without regard to case.
                if (this.m_ArrayOfMessageLines[intLineForAdditionalEventInfo_in].IndexOf(stringAdditionalEventInfoTag_in, System.StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    stringAdditionalInfo = RemoveTag(this.m_ArrayOfMessageLines[intLineForAdditionalEventInfo_in], stringAdditionalEventInfoTag_in);
                }
                for (int intLineIndex = intLineForAdditionalEventInfo_in + 1; intLineIndex < this.m_ArrayOfMessageLines.Length; intLineIndex++)
                {
                    if (this.m_ArrayOfMessageLines[intLineIndex].Length > 0)
                    {
                        // Each appended line is preceded by a newline. If the tag was not found,
                        // the result starts with "\n".
                        stringAdditionalInfo = stringAdditionalInfo + "\n";
                        stringAdditionalInfo = stringAdditionalInfo + this.m_ArrayOfMessageLines[intLineIndex];
                    }
                }
            }

            return stringAdditionalInfo;
        }

        // Removes every occurrence of a tag from a line without regard to case, as the tag is found.
        protected static string RemoveTag(string stringLine_in, string stringTag_in)
        {
            return Regex.Replace(stringLine_in, Regex.Escape(stringTag_in), "", RegexOptions.IgnoreCase);
        }

        protected void ProcessAdditionalInfoData(string stringData_in)
        {
            // This merges the program's own additional info with the event's tagged info. Null
            // becomes empty, and text already contained in the program info is not added again.
            string stringAdditionalProgramData = this.m_stringProgramAdditionalInfo;
            if (stringAdditionalProgramData == null)
            {
                stringAdditionalProgramData = "";
            }

            if ((stringData_in != null) && stringAdditionalProgramData.IndexOf(stringData_in) == -1)
            {
                // The ", " separator is used only when both parts are non-empty. For example, "A"
                // and "B" give "A, B", and "" and "B" give "B".
                if (stringAdditionalProgramData.Length != 0 && stringData_in.Length != 0)
                {
                    stringAdditionalProgramData += ", ";
                }
                stringAdditionalProgramData += stringData_in;
            }
            // This is always the last column added, at FieldOffset.AdditionalProgramInfo (25).
            this.AddValue(stringAdditionalProgramData, FieldOffset.AdditionalProgramInfo);
        }

        /// <summary>
        /// Output function.
        /// </summary>
        /// <param name="stringColumns_in">AllColumns or OnlyRelevantColumns</param>.
        /// <param name="stringFormat_in">CSV, XML, HTML or JSON</param>.
        public string Output(string stringColumns_in, string stringFormat_in)
        {
            // The output index starts at FieldOffset.Event (1) and advances once per stored value,
            // whether or not that column is written. This keeps GetColumnName and SupportsColumn
            // aligned with the list position.
            int intIndex = (int)FieldOffset.Event;
            string stringElementName = "secRMMEvent";

            bool bCsv = false;
            bool bXml = false;
            bool bHtml = false;
            bool bJson = false;
            {
                // Matching is case-insensitive. An unknown format sets no flag, so only an empty
                // string is returned.
                if (stringFormat_in.Equals("csv", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    bCsv = true;
                }
                if (stringFormat_in.Equals("xml", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    bXml = true;
                }
                if (stringFormat_in.Equals("html", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    bHtml = true;
                }
                if (stringFormat_in.Equals("json", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    bJson = true;
                }
            }

            // A new builder is used for each call, so output from earlier calls does not carry
            // over.
            m_StringBuilder = new StringBuilder("");

            if (bXml == true)
            {
                string stringClassName = this.GetClassName();
                m_StringBuilder.AppendFormat("  <{0} class=\"{1}\">\n", stringElementName, stringClassName);
            }
            else if (bHtml == true)
            {
                // white background, add color to row (current event name).
                string stringHTMLColor = GetHTMLColor();

                // write the event name at the top.
                string stringClassName = this.GetClassName();
                m_StringBuilder.AppendFormat("<tr>\n");
                m_StringBuilder.AppendFormat("<th colspan=\"2\" bgcolor=\"{0}\">", stringHTMLColor);
                m_StringBuilder.AppendFormat("{0}", stringClassName);
                m_StringBuilder.AppendFormat("</th>\n");
                m_StringBuilder.AppendFormat("</tr>\n");
            }
            else if (bJson == true)
            {
                m_StringBuilder.Append("{");
            }

            foreach (string stringColumnValue in this.ListColumValues)
            {
                bool bOutputThisColumn = true;
                // With "OnlyRelevantColumns", each event's SupportsColumn decides which columns
                // are written. Any other value writes every column.
                if (stringColumns_in.Equals("OnlyRelevantColumns", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    bOutputThisColumn = this.SupportsColumn(intIndex);
                }

                if (bOutputThisColumn == true)
                {
                    if (bCsv == true)
                    {
                        this.OutputCsv(stringColumnValue);
                    }
                    else if (bXml == true)
                    {
                        this.OutputXml(stringColumnValue, intIndex);
                    }
                    else if (bHtml == true)
                    {
                        this.OutputHtml(stringColumnValue, intIndex);
                    }
                    else if (bJson == true)
                    {
                        this.OutputJson(stringColumnValue, intIndex);
                    }
                }
                intIndex++;
            }

            if (bXml == true)
            {
                m_StringBuilder.AppendFormat("  </{0}>\n", stringElementName);
            }
            else if (bHtml == true)
            {
            }
            else if (bJson == true)
            {
                // Each JSON pair is written with a trailing comma, so one character is dropped
                // here before closing the object. This needs at least one pair to have been
                // written; otherwise the opening brace is the character removed.
                m_StringBuilder.Length -= 1;
                m_StringBuilder.Append("}");
            }
            return this.m_StringBuilder.ToString();
        }
        // Writes data formatted as a CSV
        private void OutputCsv(string stringColumnValue_in)
        {
            // The length check stands for "first column", since CSV output writes nothing before
            // the columns.
            if (this.m_StringBuilder.Length != 0) 
            {
                this.m_StringBuilder.Append(",");
            }        
           // A value holding a comma, a quote or a line break is quoted, its quotes doubled (RFC 4180).
           if (stringColumnValue_in != null && stringColumnValue_in.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) != -1)
           {
               stringColumnValue_in = "\"" + stringColumnValue_in.Replace("\"", "\"\"") + "\"";
           }
           this.m_StringBuilder.AppendFormat("{0}", stringColumnValue_in);
        }

        // Writes data formatted as an XML element
        private void OutputXml(string stringColumnValue_in, int intColumnIndex_in)
        {
            string stringElementName = GetColumnName(intColumnIndex_in);

            // ESCAPE THE SPECIAL CHARACTERS!
            this.m_StringBuilder.AppendFormat("    <{0}>{1}</{0}>\n", stringElementName, SecurityElement.Escape(stringColumnValue_in));
        }

        // Writes data formatted as an HTML table row
        private void OutputHtml(string stringColumnValue_in, int intColumnIndex_in)
        {
            string stringElementName = GetColumnName(intColumnIndex_in);
            m_StringBuilder.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>\n", stringElementName, SecurityElement.Escape(stringColumnValue_in));
        }

        private void OutputJson(string stringColumnValue_in, int intColumnIndex_in)
        {
            string stringElementName = GetColumnName(intColumnIndex_in);

            // The Time column is converted to UTC text before writing. If parsing fails, the local
            // text is written instead.
            if (!stringElementName.Equals("Time",StringComparison.OrdinalIgnoreCase))
            {
                // ESCAPE THE SPECIAL CHARACTERS!
                this.m_StringBuilder.AppendFormat("\"{0}\":\"{1}\",", stringElementName, EscapeJson(stringColumnValue_in));
            }
            else
            {
                string stringUtcTime = ConvertLocalDateTimeToUTCDateTime(stringColumnValue_in);
                if (stringUtcTime != null)
                {
                    this.m_StringBuilder.AppendFormat("\"{0}\":\"{1}\",", stringElementName, EscapeJson(stringUtcTime));
                }
                else
                {
                    this.m_StringBuilder.AppendFormat("\"{0}\":\"{1}\",", stringElementName, EscapeJson(stringColumnValue_in));
                }
            }
        }

        // Escapes a value as a JSON string (RFC 8259): quote, backslash and control characters.
        private static string EscapeJson(string stringValue_in)
        {
            StringBuilder l_StringBuilder = new StringBuilder();
            foreach (char l_char in stringValue_in)
            {
                if (l_char == '"' || l_char == '\\')
                {
                    l_StringBuilder.Append('\\').Append(l_char);
                }
                else if (l_char < ' ')
                {
                    l_StringBuilder.AppendFormat("\\u{0:x4}", (int)l_char);
                }
                else
                {
                    l_StringBuilder.Append(l_char);
                }
            }
            return l_StringBuilder.ToString();
        }

        private string ConvertLocalDateTimeToUTCDateTime(string stringLocalTime_in)
        {
            string stringResult = null;
            try
            {
                // The text is read in the month-first form that AddCommonData wrote with the current
                // culture, as local time. The result of ToString also follows the current culture.
                DateTime DateTimeLocal = DateTime.ParseExact(stringLocalTime_in, "MM/dd/yyyy HH:mm:ss", null);
                stringResult = DateTimeLocal.ToUniversalTime().ToString();
            }
            catch (FormatException)
            {
                Console.WriteLine("Invalid format.");
            }

            return stringResult;
        }

        // helpers

        // Most columns are not used by most events.  Event-specific implementations of "SupportsColumn()" are used to 
        // add value to the display and CSV.
        // Event name, time and computer are used in all cases
        protected bool SupportsColumnCommon(int intColumnNumber_in)
        { 
            bool bSupportsColumn = false;
            // Event, Time and Computer are written for every event. Event-specific overrides are
            // expected to add their own columns to these.
            FieldOffset enumValue = (FieldOffset)intColumnNumber_in;
            switch (enumValue)
            {
                case FieldOffset.Event:
                case FieldOffset.Time:
                case FieldOffset.Computer:
                    bSupportsColumn = true;
                    break;
                default:
                    break;
            }
            return bSupportsColumn;
        }

      // Returns the element names used in the XML output
      // Must keep this list of items in sync with all the fields parsed by this instance.
      protected string GetColumnName(int intColumnNumber_in)
      {
          string stringColumnName = null;

          // This must cover every FieldOffset value. Any other number gives "ERROR" as the element
          // name.
          FieldOffset enumColumnEnum = (FieldOffset)intColumnNumber_in;
          switch (enumColumnEnum)
          {
              case FieldOffset.Event:
                  stringColumnName = "Event";
                  break;
              case FieldOffset.Time:
                  stringColumnName = "Time";
                  break;
              case FieldOffset.Computer:
                  stringColumnName = "Computer";
                  break;
              case FieldOffset.User:
                  stringColumnName = "User";
                  break;
              case FieldOffset.UserSID:
                  stringColumnName = "UserSID";
                  break;
              case FieldOffset.Drive:
                  // The Drive, Volume, SerialNumber, Model and InternalID names are the same
                  // keyword constants used in the device message format.
                  stringColumnName = m_stringDriveKeyword;
                  break;
              case FieldOffset.Volume:
                  stringColumnName = m_stringVolumeKeyword;
                  break;
              case FieldOffset.DeviceDescription:
                  stringColumnName = "DeviceDescription";
                  break;
              case FieldOffset.SerialNumber:
                  stringColumnName = m_stringSerialNumberKeyword;
                  break;
              case FieldOffset.Model:
                  stringColumnName = m_stringModelKeyword;
                  break;
              case FieldOffset.InternalID:
                  stringColumnName = m_stringInternalIDKeyword;
                  break;
              case FieldOffset.TargetFile:
                  stringColumnName = "TargetFile";
                  break;
              case FieldOffset.SourceFile:
                  stringColumnName = "SourceFile";
                  break;
              case FieldOffset.SourceFileSize:
                  stringColumnName = "SourceFileSize";
                  break;
              case FieldOffset.SourceFileLastWrite:
                  stringColumnName = "SourceFileLastWrite";
                  break;
              case FieldOffset.ProgramName:
                  stringColumnName = "ProgramName";
                  break;
              case FieldOffset.ProgramPID:
                  stringColumnName = "ProgramPID";
                  break;
              case FieldOffset.Message:
                  stringColumnName = "Message";
                  break;
              case FieldOffset.PropertyName:
                  stringColumnName ="PropertyName";
                  break;
              case FieldOffset.PropertyAction:
                  stringColumnName ="PropertyAction";
                  break;
              case FieldOffset.PropertyValue:
                  stringColumnName ="PropertyValue";
                  break;
              case FieldOffset.PreviousPropertyValue:
                  stringColumnName ="PreviousPropertyValue";
                  break;
              case FieldOffset.ConfigurationTarget:
                  stringColumnName = "ConfigurationTarget";
                  break;
              case FieldOffset.PropertyOperationStatus:
                  stringColumnName = "PropertyOperationStatus";
                  break;
              case FieldOffset.AdditionalProgramInfo:
                  stringColumnName = "AdditionalProgramInfo";
                  break;
              default:
                  stringColumnName = "ERROR";
                  break;
          }
              
          return stringColumnName;
      }

      // Returns the name of the class instance at run-time
      public string GetClassName()
      {
          return this.GetType().Name;
      }



        protected string GetHTMLColor()
        {
            Color ColorRow = Color.White;

            // The color reflects severity. Authorization failures and some SafeCopy IDs are red,
            // warnings are yellow, online events are green and offline events are blue. IDs not
            // listed stay white.
            switch (m_longInstanceId)
            {
                case 300:
                case 301:
                case 302:
                case 303:
                case 304:
                case 305:
                case 306:
                case 307:
                case 308:
                case 309:
                    ColorRow = Color.Yellow;
                    break;
                case 3221225972:
                case 500:
                case 501:
                case 502:
                case 503:
                case 504:
                case 505:
                case 506:
                case 507:
                case 508:
                case 509:
                case 510:
                case 511:
                case 512:
                case 513:
                case 514:
                case 515:
                    ColorRow = Color.Red;
                    break;
                case 600:
                    ColorRow = Color.Yellow;
                    break;
                // An online event is green unless the additional info points to a phone or mobile
                // device problem, or to a BitLocker problem.
                case 400:

                    ColorRow = Color.Green;

                    // if the additional information reports a problem with a phone or mobile device, highlight the event in Red
                    string stringEntries = this.ListColumValues[24];
                    if (stringEntries.Length != 0)
                    {
                        bool bPhone = ((stringEntries.IndexOf("Phone", System.StringComparison.CurrentCultureIgnoreCase) != -1) ||
                                       (stringEntries.IndexOf("Mobile Device", System.StringComparison.CurrentCultureIgnoreCase) != -1));
                        bool bBitLocker = (stringEntries.IndexOf("BitLocker", System.StringComparison.CurrentCultureIgnoreCase) != -1);
                        // For phones or mobile devices, any of "NOT PERFORMED", "failed" or "not
                        // MDM" (matched without regard to case) turns the row red.
                        if (bPhone == true)
                        {
                            int intKeywordIndex = stringEntries.IndexOf("NOT PERFORMED", System.StringComparison.CurrentCultureIgnoreCase);
                            bool bKeywordFound = false;
                            if (intKeywordIndex != -1)
                            {
                                bKeywordFound = true;
                            }

                            intKeywordIndex = stringEntries.IndexOf("failed", System.StringComparison.CurrentCultureIgnoreCase);
                            if (intKeywordIndex != -1)
                            {
                                bKeywordFound = true;
                            }

                            intKeywordIndex = stringEntries.IndexOf("not MDM", System.StringComparison.CurrentCultureIgnoreCase);
                            if (intKeywordIndex != -1)
                            {
                                bKeywordFound = true;
                            }

                            if (bKeywordFound == true)
                            {
                                ColorRow = Color.Red;
                            }
                        }
                        else if ((bBitLocker == true))
                        {
                            // BitLocker info without a success note turns the row red.
                            int intIndexOfSucceeded = stringEntries.IndexOf("succeeded. ", System.StringComparison.CurrentCultureIgnoreCase);
                            int intIndexOfBitLocker = stringEntries.IndexOf("BitLocker", System.StringComparison.CurrentCultureIgnoreCase);
                            if (intIndexOfSucceeded == -1 && intIndexOfBitLocker != -1)
                            {
                                ColorRow = Color.Red;
                            }
                        }
                    }
                    break;
                case 403:
                    ColorRow = Color.Blue;
                    break;
                case 401:
                    ColorRow = Color.White;
                    break;
                case 402:
                    ColorRow = Color.White;
                    break;
                case 800:
                case 801:
                case 802:
                case 803:
                case 804:
                case 805:
                case 806:
                case 807:
                case 808:
                case 809:
                case 810:
                case 811:
                    // Within the SafeCopy range handled here, these IDs are shown in red and the
                    // others in orange-red. IDs 812 to 814 are not listed and stay white.
                    if ((this.m_longInstanceId == 803) || (this.m_longInstanceId == 804) || (this.m_longInstanceId == 809) || (this.m_longInstanceId == 810) || (this.m_longInstanceId == 811))
                    {
                        ColorRow = Color.Red;
                    }
                    else
                    {
                        ColorRow = Color.OrangeRed;
                    }
                    break;
                case 700:
                    ColorRow = Color.Yellow;
                    break;
                case 701:
                    ColorRow = Color.Yellow;
                    break;
                case 601:
                    ColorRow = Color.Red;
                    break;
                default:
                    break;
            }

            // This returns a color name such as "Red", or "#RRGGBB" when the color has no name,
            // for use in the HTML bgcolor attribute.
            return System.Drawing.ColorTranslator.ToHtml(ColorRow);
        }

        #endregion

        #region Constants Declaration

        // message splitting is needed for events whose message does not get split nicely into multiple lines
        private static readonly string[] m_MessageSplitFields = new string[]
        { 
            "Authorized Users List: ",
            "Authorized Programs List: ",
            "Authorized Serial Numbers List: ",
            "Authorized Source Directories List: ",
            "Authorized File Extensions List: ",
            "Drive: ",
            "Status: ",
            "Target File: ",
            "Source File(s): ",
            "User(s): ",
            "User: ",
            "Program: ",
            "Action: ",
            "Administrator: ",
            "Property name: ",
            "New property value: ",
            "Property value: ",
            "Previous property value: ",
            "Property set for: ",
            "Additional Event Info: ",
            "Additional SmartPhone Info: ",
            "Additional Mobile Device Info: ",
            "Additional CD/DVD Info: ",
            "Additional Smart Card Info: ",
            "Additional Finger Print Info: ",
            "Additional Azure VC Info: ",
            "Zip Contents:",
            "Zip Contents (",
            ".  Please contact your Administrator to retrieve.",
            "Removable Media Security Application: ",
        };

        /// <summary>
        /// These are one-based column positions that give the order in which AddValue must be
        /// called. Renumbering or inserting values shifts every later column, including the fixed
        /// index used in GetHTMLColor.
        /// </summary>
        public enum FieldOffset
        {
            // index for the first element in the list
            Event = 1,
            Time = 2,
            Computer = 3,
            User = 4,
            UserSID = 5,
            Drive = 6,
            Volume = 7,
            DeviceDescription = 8,
            SerialNumber = 9,
            Model = 10,
            InternalID = 11,
            TargetFile = 12,
            SourceFile = 13,
            SourceFileSize = 14,
            SourceFileLastWrite = 15,
            ProgramName = 16,
            ProgramPID = 17,
            Message = 18,
            PropertyName = 19,
            PropertyAction = 20,
            PropertyValue = 21,
            PreviousPropertyValue = 22,
            ConfigurationTarget = 23,
            PropertyOperationStatus = 24,
            AdditionalProgramInfo = 25,
            // columns named by SupportsColumn that no event stores a value for
            DevicePnPDeviceID = 26,
            MobileDeviceID = 27,
            SourceFileDeviceType = 28,
            SourceFileSerialNumber = 29,
            SourceFileVidPid = 30,
            SourceFileStatus = 31,
            UserProgDir = 32,
            UserProduct = 33,
            UserModel = 34,
            UserType = 35,
            UserNumber = 36,
            UserPurchasedFromWhere = 37,
            UserPurchasedOfWhom = 38,
            EventType = 39,
            ClientName = 40,
            ClientUserName = 41,
            ClientUserDomain = 42,
            TargetShare = 43,
            TargetDomain = 44,
            TargetFileFullPath = 45,
            SourceShare = 46,
            SourceDomain = 47,
            SourceFileFullPath = 48,
            ProgramFullPath = 49,
            GooglePlayMusic = 50,
        }

        #endregion


    }

}
