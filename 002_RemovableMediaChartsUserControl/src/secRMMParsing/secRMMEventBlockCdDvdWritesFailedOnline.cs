/*
 * Turns one block-CD/DVD-writes event message into column values. AddUnCommonData reads the user
 * from message index 3 and the device from the base class's device index. It passes empty strings
 * for the file, program, message and property data. It then fills additional info from index 4
 * when that line exists and carries the tag. SupportsColumn reports which columns apply to this
 * event kind, on top of the common ones.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventBlockCdDvdWritesFailedOnline : secRMMEventBaseClass
	{
		/// <summary>
		/// Zero-based indices into m_ArrayOfMessageLines; the user index must exist or the lookup
		/// in AddUnCommonData throws IndexOutOfRangeException.
		/// </summary>
		private const int m_intLineForUser = 3;
		private const int m_intLineForAdditionalEventInfo = 4;

		public const string m_stringEventName = "BLOCK CD/DVD WRITES ACTIVE";
		
		private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";

		public secRMMEventBlockCdDvdWritesFailedOnline(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			// Stays empty unless index 4 exists and holds the tag, so ProcessAdditionalInfoData is
			// always called, at worst with an empty string.
			string stringAdditionalInfo = "";

			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData("", "");
			ProcessProgramData("");
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");

			// A Length of 5 or more means index 4 exists; a four-line message skips this block and
			// keeps the empty default.
			if (m_ArrayOfMessageLines.Length >= (m_intLineForAdditionalEventInfo + 1))
			{
				// The tag is matched and removed ignoring case.
				if(m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo].IndexOf(m_stringAdditionalEventInfoTag, StringComparison.CurrentCultureIgnoreCase) != -1)
				{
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
				// Casting an int to the enum does not check its range, so a number with no named
				// FieldOffset reaches default and returns false.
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
