/*
 * Parses a licensing event. The user is fixed to "SYSTEM", the first message line becomes the
 * message data and all other data is passed empty. SupportsColumn adds only Message to the common
 * columns.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventLicensing : secRMMEventBaseClass
	{
		public const string m_stringEventName = "LICENSING";

		public secRMMEventLicensing(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			// No message line holds a user for this event, so a fixed value is passed.
			ProcessUserData("SYSTEM");
			ProcessDeviceData("");
			ProcessFilesData("", "");
			ProcessProgramData("");
			// Index 0 is taken untrimmed, and an empty line array throws IndexOutOfRangeException
			// here.
			ProcessMessageData(m_ArrayOfMessageLines[0]);
			ProcessPropertyAndConfigurationData("", "", "", "","", "");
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
				// Numbers without a named FieldOffset fall to default and return false.
				FieldOffset enumFieldOffsetOfCurrentColumn = (FieldOffset) intColumnNumber_in;
				switch (enumFieldOffsetOfCurrentColumn)
				{
					case FieldOffset.Message:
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
