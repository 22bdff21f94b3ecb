/*
 * Parses a device offline event. The user comes from index 3 and the device from the base class's
 * device index; every other kind of data is passed empty, including additional info.
 * SupportsColumn accepts only the device columns beyond the common set.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventOffline : secRMMEventBaseClass
	{
		private const int m_intLineForUser = 3;

		public const string m_stringEventName = "OFFLINE";

		public secRMMEventOffline(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			// Index 3 must exist, or IndexOutOfRangeException is thrown.
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData("", "");
			ProcessProgramData("");
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "","", "", "");
			ProcessAdditionalInfoData("");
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
				// Unnamed numbers are not rejected by the cast; they reach default and return
				// false.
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
