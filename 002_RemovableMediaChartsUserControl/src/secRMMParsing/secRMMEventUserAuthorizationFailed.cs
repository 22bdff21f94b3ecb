/*
 * Parses a user authorization failure from fixed message lines: target file 3, source file 4, user
 * 5, program 6, and the authorized users list 7, stored as the message, plus the base class's
 * device line. Property and additional info are blanked. The event name equals that of the online
 * user ID variant, so the name alone does not separate the two.
 */
using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventUserAuthorizationFailed : secRMMEventBaseClass {
		private const int m_intLineForTargetFile = 3;
		private const int m_intLineForSourceFile = 4;
		private const int m_intLineForUser = 5;
		private const int m_intLineForProgram = 6;
		private const int m_intLineForAuthorizedUsersList = 7;

		public const string m_stringEventName = "USER AUTHORIZATION";

		public secRMMEventUserAuthorizationFailed(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		public override void AddUnCommonData() {
			// No read here is length checked. A message shorter than eight lines throws
			// IndexOutOfRangeException from this method.
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
			ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			ProcessMessageData(m_ArrayOfMessageLines[m_intLineForAuthorizedUsersList]);
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			ProcessAdditionalInfoData("");
		}

		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
				// Message is listed, so the authorized users list stored through
				// ProcessMessageData counts as a supported column. Other columns outside the
				// common set return false.
				switch (enumColumn) {
					case FieldOffset.AdditionalProgramInfo:
					case FieldOffset.Message:

					case FieldOffset.SourceFile:
					case FieldOffset.SourceFileDeviceType:
					case FieldOffset.SourceFileSerialNumber:
					case FieldOffset.SourceFileSize:
					case FieldOffset.SourceFileVidPid:
					case FieldOffset.SourceFileStatus:

					case FieldOffset.User:
					case FieldOffset.UserProgDir:
					case FieldOffset.UserProduct:
					case FieldOffset.UserModel:
					case FieldOffset.UserType:
					case FieldOffset.UserNumber:
					case FieldOffset.UserPurchasedFromWhere:
					case FieldOffset.UserPurchasedOfWhom:

					boolReturnValue = true;
					break;

					default:
					boolReturnValue = false;
					break;
				}
			}
			return boolReturnValue;
		}
	}
}
