/*
 * Parses a failed program authorization event. Fixed message indices give the target file, the
 * source file, the user, the program and the list of authorized programs. AddUnCommonData feeds
 * these to the base class's Process methods in a fixed sequence, with empty property data and
 * additional info. SupportsColumn adds the file, program, message and device columns to the common
 * ones.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventProgramAuthorizationFailed : secRMMEventBaseClass
	{
		/// <summary>
		/// Indices 3 through 7 must all exist; a message with fewer than 8 lines throws
		/// IndexOutOfRangeException.
		/// </summary>
		private const int m_intLineForTargetFile = 3;
		private const int m_intLineForSourceFile = 4;
		private const int m_intLineForUser = 5;
		private const int m_intLineForProgram = 6;
		private const int m_intLineForAuthorizedProgramsList = 7;

		public const string m_stringEventName = "PROGRAM AUTHORIZATION";

		public secRMMEventProgramAuthorizationFailed(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}		

		public override void AddUnCommonData()
		{
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData(m_ArrayOfMessageLines[m_intLineForTargetFile], m_ArrayOfMessageLines[m_intLineForSourceFile]);
			ProcessProgramData(m_ArrayOfMessageLines[m_intLineForProgram]);
			// The authorized programs list is routed into the message data.
			ProcessMessageData(m_ArrayOfMessageLines[m_intLineForAuthorizedProgramsList]);
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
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
				// AdditionalProgramInfo is not among these cases, so it returns false here unless
				// SupportsColumnCommon has already accepted it.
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
