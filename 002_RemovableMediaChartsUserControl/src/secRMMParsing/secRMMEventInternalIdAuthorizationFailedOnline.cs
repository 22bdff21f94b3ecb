/*
 * Parses the online form of an internal ID authorization event. AddUnCommonData takes the user
 * from index 3 and the device from the base class's device index. It passes empty file, program,
 * message and property data. It fills additional info from index 4 only when that line exists and
 * contains the tag. SupportsColumn accepts the device columns and AdditionalProgramInfo beyond the
 * common set.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventInternalIdAuthorizationFailedOnline : secRMMEventBaseClass
	{
		/// <summary>
		/// The user index must exist, so a message with fewer than 4 lines throws
		/// IndexOutOfRangeException.
		/// </summary>
		private const int m_intLineForUser = 3;
		private const int m_intLineForAdditionalEventInfo = 4;

		public const string m_stringEventName = "INTERNAL ID AUTHORIZATION";
		
		private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";

		public secRMMEventInternalIdAuthorizationFailedOnline(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			// Remains empty unless index 4 exists and contains the tag; ProcessAdditionalInfoData
			// is called either way.
			string stringAdditionalInfo = "";

			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData("", "");
			ProcessProgramData("");
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");

			// A Length of 5 or more means index 4 exists; for example, a 4-line message keeps the
			// empty default.
			if (m_ArrayOfMessageLines.Length >= (m_intLineForAdditionalEventInfo + 1))
			{
				if (m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo].IndexOf(m_stringAdditionalEventInfoTag, StringComparison.CurrentCultureIgnoreCase) != -1)
				{
					// Like the tag check above, the removal ignores case.
					stringAdditionalInfo = RemoveTag(m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo], m_stringAdditionalEventInfoTag);
				}
			}
			ProcessAdditionalInfoData(stringAdditionalInfo);
		}

		public override bool SupportsColumn(int intColumnNumber_in)
		{
			bool boolReturn= true;

			bool boolSupportsCommonColumns = SupportsColumnCommon(intColumnNumber_in); 
			if(boolSupportsCommonColumns == true)
			{ 
				boolReturn = true;
			}
			else
			{
				// Numbers without a named FieldOffset are not rejected by the cast and return
				// false through default.
				FieldOffset enumFieldOffsetOfCurrentColumn = (FieldOffset) intColumnNumber_in;
				switch (enumFieldOffsetOfCurrentColumn)
				{
					case FieldOffset.Drive:
					case FieldOffset.Volume:
					case FieldOffset.DeviceDescription:
					case FieldOffset.SerialNumber:
					case FieldOffset.Model:
					case FieldOffset.InternalID:
					case FieldOffset.DevicePnPDeviceID:
					case FieldOffset.MobileDeviceID:
					case FieldOffset.AdditionalProgramInfo:
						boolReturn = true;
						break;
					default:
						boolReturn = false;
						break;
				}

			}
			return boolReturn;
		}
	}
}
