using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventSourceFileExtensionAuthorizationFailed : secRMMEventBaseClass {
		private const int m_intLineForTargetFile = 3;
		private const int m_intLineForSourceFile = 4;
		private const int m_intLineForUser = 5;
		private const int m_intLineForProgram = 6;
		private const int m_intLineForAuthorizedSourceFileExtensionList = 7;

		public const string m_stringEventName = "SOURCE FILE EXTENSION AUTHORIZATION";

		public secRMMEventSourceFileExtensionAuthorizationFailed(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		/// <summary>
		/// All eight lines up to index 7 must exist, plus the device line, because no length check
		/// guards these reads.
		/// </summary>
		public override void AddUnCommonData() {
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
			ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			ProcessMessageData(m_ArrayOfMessageLines[m_intLineForAuthorizedSourceFileExtensionList]);
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			ProcessAdditionalInfoData("");
		}

		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
				// A column that the common check rejects and that no case here lists falls to
				// default and returns false.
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
