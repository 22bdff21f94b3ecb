using System;

namespace secRMMParsing
{
    [Serializable()]
    public class secRMMEventAllowBitLockerOnlyAuthorizationFailedOnline : secRMMEventBaseClass
    {
        /// <summary>
        /// Zero-based index into m_ArrayOfMessageLines, so this is the fourth line of the message.
        /// </summary>
        private const int m_intLineForUser = 3;
        private const int m_intLineForAdditionalEventInfo = 4;

        /// <summary>
        /// Public and passed to the base constructor as the event's name.
        /// </summary>
        public const string m_stringEventName = "ALLOW BITLOCKER ONLY ACTIVE";
        /// <summary>
        /// Only text after this tag is kept; the line must contain it, ignoring case, to count as
        /// additional info.
        /// </summary>
        private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";
        /************************************************************************************/
        public secRMMEventAllowBitLockerOnlyAuthorizationFailedOnline(
            long longInstanceId_in,
            DateTime DateTimeGenerated_in,
            string stringMachineName_in,
            string stringMessage_in)
            : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
        {
        }
        // end method constructor
        /************************************************************************************/
        public override void AddUnCommonData()
        {
            string stringAdditionalInfo = "";

            // Index 3 is read without a length check, so the message is expected to have at least
            // four lines.
            ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
            ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
            // This event carries no file, program, message or property data, so each of those
            // fields gets an empty string.
            ProcessFilesData("", "");
            ProcessProgramData("");
            ProcessMessageData("");
            ProcessPropertyAndConfigurationData("", "", "", "", "", "");

            // Line 4 is optional; without it or its tag the additional info stays empty.
            if ((m_ArrayOfMessageLines.Length >= (m_intLineForAdditionalEventInfo + 1)) && (m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo].IndexOf(m_stringAdditionalEventInfoTag, StringComparison.CurrentCultureIgnoreCase) != -1))
            {
                stringAdditionalInfo = RemoveTag(m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo], m_stringAdditionalEventInfoTag);
            }
            ProcessAdditionalInfoData(stringAdditionalInfo);
        }
        // end method AddUnCommonData
        /************************************************************************************/
        public override bool SupportsColumn(Int32 intColumnNumber_in)
        {
            bool blnSupports = true;

            // Columns shared by all events are accepted first; only the others go through the
            // switch.
            if (SupportsColumnCommon(intColumnNumber_in) == false)
            {
                switch ((FieldOffset)intColumnNumber_in)
                {
                    // These device columns and AdditionalProgramInfo are supported; any other
                    // non-common column, for example one not listed here, gives false.
                    case FieldOffset.Drive:
                    case FieldOffset.Volume:
                    case FieldOffset.DeviceDescription:
                    case FieldOffset.SerialNumber:
                    case FieldOffset.Model:
                    case FieldOffset.InternalID:
                    case FieldOffset.DevicePnPDeviceID:
                    case FieldOffset.MobileDeviceID:
                    case FieldOffset.AdditionalProgramInfo:
                        blnSupports = true;
                        break;
                    default:
                        blnSupports = false;
                        break;
                }
            }// if

            return blnSupports;
        }
    }// secRMMEventAllowBitLockerOnlyAuthorizationFailedOnline
}
