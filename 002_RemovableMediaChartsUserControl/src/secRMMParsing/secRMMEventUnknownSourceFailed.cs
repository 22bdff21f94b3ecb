using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventUnknownSourceFailed : secRMMEventBaseClass {
		private const int m_intLineForTargetFile = 3;
		private const int m_intLineForSourceFile = 4;
		private const int m_intLineForUser = 5;
		private const int m_intLineForProgram = 6;

		public const string m_stringEventName = "UNKNOWN SOURCE";

		public secRMMEventUnknownSourceFailed(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		public override void AddUnCommonData() {
			// Lines up to index 5 are read without checks, so the message needs at least six
			// lines.
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
			// Program is the only optional line. A six-line message (indexes 0 to 5) fails this
			// test and passes an empty program instead.
			if ((m_intLineForProgram < m_ArrayOfMessageLines.Length)) {
				ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			}
			else {
				ProcessProgramData("");
			}
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			ProcessAdditionalInfoData("");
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
