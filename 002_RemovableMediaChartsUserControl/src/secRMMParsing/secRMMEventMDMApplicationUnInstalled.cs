/*
 * Parses an app-uninstalled event, with the same line layout as the installed event.
 * AddUnCommonData takes the source file from index 3, the user from index 4 and the device from
 * the base class's device index. It fills additional info through PreProcessAdditionalInfoData
 * with index 5 and the tag. Program, message and property data are passed empty. SupportsColumn
 * adds the file, program and device columns to the common ones.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventMDMApplicationUnInstalled : secRMMEventBaseClass
	{
		/// <summary>
		/// Indices 3 and 4 must exist; a message with fewer than 5 lines throws
		/// IndexOutOfRangeException in AddUnCommonData.
		/// </summary>
		private const int m_intLineForSourceFile = 3;

		private const int m_intLineForUser = 4;
		private const int m_intLineForAdditionalEventInfo = 5;

		public const string m_stringEventName = "APP UNINSTALLED";

		private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";


		public secRMMEventMDMApplicationUnInstalled(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			string stringAdditionalInfo = "";

			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			// The uninstalled app is passed as the source file, with an empty target.
			ProcessFilesData("", m_ArrayOfMessageLines[m_intLineForSourceFile]);
			ProcessProgramData("");
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");

			//Call PreProcessAdditionalInfoData if needed
			stringAdditionalInfo = base.PreProcessAdditionalInfoData(m_intLineForAdditionalEventInfo, m_stringAdditionalEventInfoTag);
			// The string from the base helper is passed on without further changes.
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
				// An int without a named FieldOffset passes the cast unchanged and returns false
				// through default.
				FieldOffset enumFieldOffsetOfCurrentColumn = (FieldOffset) intColumnNumber_in;
				switch (enumFieldOffsetOfCurrentColumn)
				{
					case FieldOffset.TargetFile:
					case FieldOffset.SourceFile:
					case FieldOffset.SourceFileSize:
					case FieldOffset.SourceFileLastWrite:
					case FieldOffset.ProgramName:
					case FieldOffset.ProgramPID:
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
