/*
 * Parses a blocked-program or blocked-macro device event. The event name is chosen from the
 * message text before the base constructor runs. AddUnCommonData takes the user from index 3, the
 * device from the base class's device index and the program from index 4. It passes empty strings
 * for files, message, properties and additional info. SupportsColumn accepts device columns,
 * ProgramName and AdditionalProgramInfo beyond the common set.
 */
using System;

namespace secRMMParsing //e.g. "secRMM local:execute block on device by programs"
{ 
	[Serializable]
	public class secRMMEventBlockProgramsOnDevice : secRMMEventBaseClass
	{
		private const int m_intLineForUser = 3;
		private const int m_intLineForProgram = 4;

		/// <summary>
		/// The two possible event names; GetEventName picks one of them for the base constructor.
		/// </summary>
		public const string m_stringEventNameProgram = "BLOCK PROGRAMS ON DEVICE ACTIVE";
		public const string m_stringEventNameMacro= "BLOCK MACROS ON DEVICE ACTIVE";

		/// <summary>
		/// Static because it runs inside the base(...) call, before any instance exists. It
		/// searches the message case-insensitively, so the text must not be null. A message
		/// containing "block macros on device active" yields the macro name; anything else, even
		/// one with no match at all, yields the program name.
		/// </summary>
		private static string GetEventName(string stringMessage_in)
		{
			string stringReturn = null;
			if (stringMessage_in.IndexOf(m_stringEventNameMacro, StringComparison.CurrentCultureIgnoreCase) == -1)
			{
				stringReturn = secRMMEventBlockProgramsOnDevice.m_stringEventNameProgram;
			}
			else
			{
				stringReturn = secRMMEventBlockProgramsOnDevice.m_stringEventNameMacro;
			}
			return stringReturn;
		}

		public secRMMEventBlockProgramsOnDevice(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, GetEventName(stringMessage_in))
		{
		}

		public override void AddUnCommonData()
		{
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData("", "");
			// Index 4 must exist; a message with fewer than 5 lines throws here.
			ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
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
				// Out-of-range numbers are not rejected by the cast and fall to default, returning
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
					case FieldOffset.ProgramName:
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
