/*
 * Models one kind of removable-media event by handing its event name to the base class, then
 * pulling event-specific fields from fixed positions in the base class's array of message lines.
 * AddUnCommonData sends each chosen line to the matching base Process method and passes empty
 * values for fields this event lacks. SupportsColumn tells which report columns this event fills.
 */
using System;

namespace secRMMParsing
{
    [Serializable()]
    public class secRMMEventAllowBitLockerOnlyAuthorizationFailedWrite : secRMMEventBaseClass
    {
        /// <summary>
        /// The line constants are zero-based indexes into m_ArrayOfMessageLines, so the target file
        /// is read from the fourth line of the message.
        /// </summary>
        private const int m_intLineForTargetFile = 3;
        private const int m_intLineForSourceFile = 4;
        private const int m_intLineForUser = 5;
        private const int m_intLineForProgram = 6;
        private const int m_intLineForMessageData = 7;

        public const string m_stringEventName = "ALLOW BITLOCKER ONLY ACTIVE";
        private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";
        /************************************************************************************/
        public secRMMEventAllowBitLockerOnlyAuthorizationFailedWrite(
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
            ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
            ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
            // Target and source file lines go in together as one call, target first.
            ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
            ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
            ProcessMessageData(m_ArrayOfMessageLines[m_intLineForMessageData]);
            // This event carries no property, configuration or additional-info text, so empty
            // strings are passed for those fields.
            ProcessPropertyAndConfigurationData("", "", "", "", "", "");
            ProcessAdditionalInfoData("");
        }
        // end method AddUnCommonData
        /************************************************************************************/
        public override bool SupportsColumn(Int32 intColumnNumber_in)
        {
            bool blnSupports = true;


            // Columns the common check accepts are supported outright; only the rest are tested
            // against this event's own range.
            if (SupportsColumnCommon(intColumnNumber_in) == false)
            {
                FieldOffset fieldOffset = (FieldOffset)intColumnNumber_in;
                // Accepts every FieldOffset value from User to GooglePlayMusic in enum order, plus
                // AdditionalProgramInfo alone.
                if ((fieldOffset >= FieldOffset.User && fieldOffset <= FieldOffset.GooglePlayMusic)
                    || fieldOffset == FieldOffset.AdditionalProgramInfo)
                {
                    blnSupports = true;
                }
                else
                {
                    blnSupports = false;
                }
            }// if

            return blnSupports;
        }
    }// secRMMEventAllowBitLockerOnlyAuthorizationFailedWrite
}
