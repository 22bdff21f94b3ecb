/*
 * Parses a configuration change event. The user is at index 1 and the action, configuration name
 * and status are at indices 2 to 4. Each of those is stripped of its label with Replace and passed
 * to ProcessPropertyAndConfigurationData in fixed argument positions. Device, file, program and
 * message data are passed empty. A label-stripped line at index 5, when present, becomes
 * additional info. SupportsColumn accepts the drive, volume and property/configuration columns.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventConfiguration : secRMMEventBaseClass
	{
		/// <summary>
		/// Index 0 is not read by this class, and the user sits at index 1 instead of index 3 as in
		/// the device events.
		/// </summary>
		private const int m_intLineForUser = 1;
		private const int m_intLineForConfigurationAction = 2;
		private const int m_intLineForConfigurationName = 3;
		private int m_intLineForConfigurationStatus = 4;

		/// <summary>
		/// Optional index: the additional-info line is read only when the array has at least 6
		/// entries.
		/// </summary>
		private int m_intLineForAdditionalEventInfo = 5;

		public const string m_stringEventName = "Configuration change";

		/// <summary>
		/// String.Replace removes these labels case-sensitively and wherever they occur in the
		/// line. For example, "Status: Success" becomes "Success", but "status: Success" is left
		/// unchanged.
		/// </summary>
		private const string m_stringConfigurationNameKeyword = "Configuration name: ";
		/// <summary>
		/// Only the text after this label remains; for example, "Action: secRMM Configuration
		/// Changed" gives "Changed".
		/// </summary>
		private const string m_stringConfigurationActionKeyword = "Action: secRMM Configuration ";
		private const string m_stringConfigurationOperationStatusKeyword = "Status: ";

		private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";

		public secRMMEventConfiguration(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData("");
			ProcessFilesData("", "");
			ProcessProgramData("");

			ProcessMessageData("");

			// Reads indices 2 to 4, so a message with fewer than 5 lines throws
			// IndexOutOfRangeException here.
			ProcessConfigurationData();

			/*=========================================================================*/
			//Check if additional event info field is available
			/*=========================================================================*/
			if (m_ArrayOfMessageLines.Length >= m_intLineForAdditionalEventInfo + 1) 
			{
				// Reached only when Length is 6 or more. For shorter messages
				// ProcessAdditionalInfoData is not called by this method at all.
				ProcessAdditionalInfoData(m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo].Replace(m_stringAdditionalEventInfoTag,""));
			}
		}

		/// <summary>
		/// Gets the name, action and status by deleting each line's label. It passes the action as
		/// the second argument, the name as the fifth and the status as the sixth; the other three
		/// arguments are empty.
		/// </summary>
		private void ProcessConfigurationData()
		{
			string stringConfigurationName = m_ArrayOfMessageLines[m_intLineForConfigurationName].Replace(m_stringConfigurationNameKeyword,"");
			string stringAction = m_ArrayOfMessageLines[m_intLineForConfigurationAction].Replace(m_stringConfigurationActionKeyword,"");
			string stringConfigurationOperationStatus = m_ArrayOfMessageLines[m_intLineForConfigurationStatus].Replace(m_stringConfigurationOperationStatusKeyword,"");
			ProcessPropertyAndConfigurationData(""
											   ,stringAction
											   ,""
											   ,""
											   ,stringConfigurationName
											   ,stringConfigurationOperationStatus
												);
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
				// A number with no named FieldOffset falls through to default and returns false.
				FieldOffset enumFieldOffsetOfCurrentColumn = (FieldOffset) intColumnNumber_in;
				switch (enumFieldOffsetOfCurrentColumn)
				{
					case FieldOffset.Drive:
					case FieldOffset.Volume:
					case FieldOffset.PropertyName:
					case FieldOffset.PropertyAction:
					case FieldOffset.PropertyValue:
					case FieldOffset.PreviousPropertyValue:
					case FieldOffset.ConfigurationTarget:
					case FieldOffset.PropertyOperationStatus:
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
