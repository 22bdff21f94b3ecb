using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventUserIdAuthorizationFailedOnline : secRMMEventBaseClass {
		private const int m_intLineForUser = 3;
		private const int m_intLineForAdditionalEventInfo = 4;

		public const string m_stringEventName = "USER AUTHORIZATION";

		private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";

		public secRMMEventUserIdAuthorizationFailedOnline(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		public override void AddUnCommonData() {
			// Starts empty so that ProcessAdditionalInfoData always gets a string, even when the
			// message has only four lines or the line has no tag.
			string stringAdditionalInfo = "";
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData("", "");
			ProcessProgramData("");
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			// The tag is found and removed in any case. A line without the tag leaves the
			// additional info empty.
			if ((m_ArrayOfMessageLines.Length >= 5) && (m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo].IndexOf(m_stringAdditionalEventInfoTag, StringComparison.CurrentCultureIgnoreCase) != -1)) {
				stringAdditionalInfo = RemoveTag(m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo], m_stringAdditionalEventInfoTag);
			}
			ProcessAdditionalInfoData(stringAdditionalInfo);
		}

		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
				// Message is not listed, which matches the empty message passed in
				// AddUnCommonData.
				switch (enumColumn) {
					case FieldOffset.AdditionalProgramInfo:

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
