using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventSerialNumberAuthorizationFailedOnline : secRMMEventBaseClass {
		private const int m_intLineForUser = 3;
		private const int m_intLineForAdditionalEventInfo = 4;

		public const string m_stringEventName = "SERIAL # AUTHORIZATION";

		private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";
		
		public secRMMEventSerialNumberAuthorizationFailedOnline(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		public override void AddUnCommonData() {
			string stringAdditionalInfo = "";
			// The user and device lines are read with no length check. A message too short for
			// either index throws IndexOutOfRangeException out of this method.
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData("", "");
			ProcessProgramData("");
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			// Additional info is used only when a fifth line exists and contains the tag, matched
			// and then removed in any case.
			if ((m_ArrayOfMessageLines.Length >= 5) && (m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo].IndexOf(m_stringAdditionalEventInfoTag, StringComparison.CurrentCultureIgnoreCase) != -1)) {
				stringAdditionalInfo = RemoveTag(m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo], m_stringAdditionalEventInfoTag);
			}
			ProcessAdditionalInfoData(stringAdditionalInfo);
		}

		/// <summary>
		/// Any column number outside the listed cases falls to default and gives false. This
		/// includes a number that is not a defined FieldOffset value.
		/// </summary>
		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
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
