using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventSafeCopy : secRMMEventBaseClass {
		private const int m_intLineForMessage = 1;
		private const int m_intLineForUser = 2;
		private const int m_intLineForProgram = 3;

		public const string m_stringEventName = "SAFECOPY";

		public secRMMEventSafeCopy(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		/// <summary>
		/// Each optional line is guarded by a length check. For example, a two-line message gives a
		/// blank user and a blank program, but it still gives a message.
		/// </summary>
		public override void AddUnCommonData() {
			if (m_ArrayOfMessageLines.Length >= 3) {
				ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			}
			else {
				ProcessUserData("");
			}
			ProcessDeviceData("");
			ProcessFilesData("", "");
			if (m_ArrayOfMessageLines.Length >= 4) {
				ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			}
			else {
				ProcessProgramData("");
			}
			// With fewer than two lines, ProcessMessageData is not called at all. Every other
			// field group is still called, with an empty value.
			if (m_ArrayOfMessageLines.Length >= 2) {
				ProcessMessageData(m_ArrayOfMessageLines[m_intLineForMessage]);
			}
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			ProcessAdditionalInfoData("");
		}

		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
				switch (enumColumn) {
					case FieldOffset.Message:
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
