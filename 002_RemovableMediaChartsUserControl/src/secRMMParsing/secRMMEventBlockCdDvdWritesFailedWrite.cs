/*
 * Maps a failed CD/DVD write event onto the column set. Fixed message indices give the target
 * file, the source file, the user, the program and a list of authorized serial numbers.
 * AddUnCommonData hands these to the base class's Process methods one after another. Property data
 * and additional info are passed empty. SupportsColumn adds the file, program, message and device
 * columns to the common ones.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventBlockCdDvdWritesFailedWrite : secRMMEventBaseClass
	{
		/// <summary>
		/// Indices 3 through 7 must all exist, so a message with fewer than 8 lines throws
		/// IndexOutOfRangeException in AddUnCommonData.
		/// </summary>
		private const int m_intLineForTargetFile = 3;
		private const int m_intLineForSourceFile = 4;
		private const int m_intLineForUser = 5;
		private const int m_intLineForProgram = 6;
		private const int m_intLineForAuthorizedSerialNumbersList = 7;

		/// <summary>
		/// Holds the same text as the online variant's event name, so both classes report the same
		/// event name.
		/// </summary>
		public const string m_stringEventName = "BLOCK CD/DVD WRITES ACTIVE";

		private const string m_stringAdditionalEventInfoTag = "Additional CD/DVD Info: ";

		public secRMMEventBlockCdDvdWritesFailedWrite(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
			ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			// The authorized serial numbers line is the one routed into the message data.
			ProcessMessageData(m_ArrayOfMessageLines[m_intLineForAuthorizedSerialNumbersList]);
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			// Additional info is always empty for this event; no message line is read for it.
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
				// An int with no matching FieldOffset name is not rejected by the cast; it falls
				// to default and yields false.
				FieldOffset enumFieldOffsetOfCurrentColumn = (FieldOffset) intColumnNumber_in;
				switch (enumFieldOffsetOfCurrentColumn)
				{
					case FieldOffset.TargetFile:
					case FieldOffset.SourceFile:
					case FieldOffset.SourceFileSize:
					case FieldOffset.SourceFileLastWrite:
					case FieldOffset.ProgramName:
					case FieldOffset.ProgramPID:
					case FieldOffset.Message:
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
