using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventWriteCompleted : secRMMEventBaseClass {
		private const int m_intLineForTargetFile = 3;
		private const int m_intLineForSourceFile = 4;
		private const int m_intLineForUser = 5;
		private const int m_intLineForProgram = 6;
		private const int m_intLineForAdditionalEventInfo = 7;

		public const string m_stringEventName = "WRITE COMPLETED";

		private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";
		
		public secRMMEventWriteCompleted(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		public override void AddUnCommonData() {
			string stringAdditionalInfo = "";
			// Lines up to index 6 are read without a length check. The additional info line at
			// index 7 is not read here directly; its index is handed to
			// PreProcessAdditionalInfoData instead.
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
			ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			// The index and the tag are passed rather than the line itself, and the returned
			// string is what gets stored as additional info.
			stringAdditionalInfo = PreProcessAdditionalInfoData(m_intLineForAdditionalEventInfo, m_stringAdditionalEventInfoTag);
			ProcessAdditionalInfoData(stringAdditionalInfo);
		}

		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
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
