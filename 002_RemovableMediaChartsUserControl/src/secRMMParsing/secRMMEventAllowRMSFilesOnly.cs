/*
 * Turns one "ALLOW RMS FILES ONLY ACTIVE" event message into event fields and reports which grid
 * columns that event can fill. The constructor hands the raw message and this event's name to the
 * base class. AddUnCommonData then reads the base's split message lines at fixed positions and
 * passes each one to the matching base Process method. SupportsColumn accepts the columns the base
 * treats as common, plus a fixed set specific to this event.
 */
using System;
using System.Windows;

namespace secRMMParsing
{
    [Serializable]
    public class secRMMEventAllowRMSFilesOnly : secRMMEventBaseClass
    {
        /// <summary>
        /// Positions in the split message lines, counted from zero, so the target file is read from
        /// the fourth line and the message data from the eighth.
        /// </summary>
        private const Int32 m_intLineForTargetFile = 3;
        private const Int32 m_intLineForSourceFile = 4;
        private const Int32 m_intLineForUser = 5;
        private const Int32 m_intLineForProgram = 6;
        private const Int32 m_intLineForMessageData = 7;

        public const string m_stringEventName = "ALLOW RMS FILES ONLY ACTIVE";

        private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";

        public secRMMEventAllowRMSFilesOnly(
            Int64 longInstanceId_in,
            System.DateTime DateTimeGenerated_in,
            String stringMachineName_in,
            String stringMessage_in)
            : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, secRMMEventAllowRMSFilesOnly.m_stringEventName)
        {
        }

        /// <summary>
        /// The device line position comes from the base class, not from this class's constants.
        /// Property, configuration and additional-info data are only ever passed empty strings.
        /// </summary>
        public override void AddUnCommonData()
        {
            ProcessUserData(m_ArrayOfMessageLines[secRMMEventAllowRMSFilesOnly.m_intLineForUser]);
            ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
            ProcessFilesData(m_ArrayOfMessageLines[secRMMEventAllowRMSFilesOnly.m_intLineForTargetFile], m_ArrayOfMessageLines[secRMMEventAllowRMSFilesOnly.m_intLineForSourceFile]);
            ProcessProgramData(m_ArrayOfMessageLines[secRMMEventAllowRMSFilesOnly.m_intLineForProgram]);
            ProcessMessageData(m_ArrayOfMessageLines[secRMMEventAllowRMSFilesOnly.m_intLineForMessageData]);
            ProcessPropertyAndConfigurationData("", "", "", "", "", "");
            ProcessAdditionalInfoData("");
        }

        public override bool SupportsColumn(Int32 intColumnNumber_in)
        {
            bool boolResult = true;

            // The switch runs only when the base rejects the column, so a column is refused only
            // if neither check accepts it.
            if (!SupportsColumnCommon(intColumnNumber_in))
            {
                // An integer with no matching FieldOffset member falls through to the default case
                // and returns false.
                FieldOffset fieldOffsetColumn = (FieldOffset)intColumnNumber_in;

                switch (fieldOffsetColumn)
                {
                    case FieldOffset.EventType:
                    case FieldOffset.ClientName:
                    case FieldOffset.ClientUserName:
                    case FieldOffset.ClientUserDomain:
                    case FieldOffset.TargetFile:
                    case FieldOffset.TargetShare:
                    case FieldOffset.TargetDomain:
                    case FieldOffset.TargetFileFullPath:
                    case FieldOffset.SourceFile:
                    case FieldOffset.SourceShare:
                    case FieldOffset.SourceDomain:
                    case FieldOffset.SourceFileFullPath:
                    case FieldOffset.ProgramName:
                    case FieldOffset.ProgramFullPath:
                    case FieldOffset.Message:
                    case FieldOffset.AdditionalProgramInfo:
                        boolResult = true;
                        break;
                    default:
                        boolResult = false;
                        break;
                }
            }

            return boolResult;
        }
    }
}
