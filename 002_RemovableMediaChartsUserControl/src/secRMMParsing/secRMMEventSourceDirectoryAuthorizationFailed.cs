using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventSourceDirectoryAuthorizationFailed : secRMMEventBaseClass {
		private const int m_intLineForTargetFile = 3;
		private const int m_intLineForSourceFile = 4;
		private const int m_intLineForUser = 5;
		private const int m_intLineForProgram = 6;
		private const int m_intLineForAuthorizedSourceDirectoriesList = 7;

		public const string m_stringEventName = "SOURCE DIRECTORY AUTHORIZATION";
		
		public secRMMEventSourceDirectoryAuthorizationFailed(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		/// <summary>
		/// Lines are indexed without length checks. The message must reach index 7 and the device
		/// index, or IndexOutOfRangeException is thrown from here.
		/// </summary>
		public override void AddUnCommonData() {
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
			ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			ProcessMessageData(m_ArrayOfMessageLines[m_intLineForAuthorizedSourceDirectoriesList]);
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			ProcessAdditionalInfoData("");
		}

		/// <summary>
		/// Source file, user, message and additional program info columns are added to the common
		/// set. Target file is not among them.
		/// </summary>
		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
				// A column number outside every listed case lands in default and returns false.
				// This includes a number with no defined FieldOffset value.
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
