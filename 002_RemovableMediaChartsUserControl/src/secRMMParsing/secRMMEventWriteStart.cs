/*
 * Parses a write-started event from fixed message lines: target file 3, source file 4, user 5 and
 * program 6, plus the base class's device line. Message, property and additional info are all
 * blanked, so no line beyond index 6 is read. SupportsColumn adds additional program info, source
 * file and user columns to the common set.
 */
using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventWriteStart : secRMMEventBaseClass {
		private const int m_intLineForTargetFile = 3;
		private const int m_intLineForSourceFile = 4;
		private const int m_intLineForUser = 5;
		private const int m_intLineForProgram = 6;

		public const string m_stringEventName = "WRITE STARTED";
		
		public secRMMEventWriteStart(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		public override void AddUnCommonData() {
			// Every read here is unchecked. A message with fewer than seven lines throws
			// IndexOutOfRangeException from this method.
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
			ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			ProcessAdditionalInfoData("");
		}

		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
				// Columns that the common check rejects and this switch does not list return
				// false, Message among them.
				switch (enumColumn) {
					case FieldOffset.AdditionalProgramInfo:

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
