/*
 * Parses an event with no user or device data. AddUnCommonData sets the user to "SYSTEM" and
 * passes empty device, file, program, property and additional-info data. Only the message column
 * is filled from the text. GetMessageData picks the first message line, joining it with the second
 * line for scan messages. SupportsColumn adds only Message to the common columns.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventExternal : secRMMEventBaseClass
	{
		public const string m_stringEventName = "EXTERNAL";

		public secRMMEventExternal(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			// A fixed "SYSTEM" is passed as the user; no message line is read for it.
			ProcessUserData("SYSTEM");
			ProcessDeviceData("");
			ProcessFilesData("", "");
			ProcessProgramData("");
			// The result is trimmed before use. When it is null or empty, ProcessMessageData is
			// not called for this event.
			string MessageData = GetMessageData();
			if (!System.String.IsNullOrEmpty(MessageData))
			{
				MessageData = MessageData.Trim();
				ProcessMessageData(MessageData);
			}
			ProcessPropertyAndConfigurationData("", "", "", "","", "");
			ProcessAdditionalInfoData("");
		}

		
		/// <summary>
		/// Returns index 0 as is, or for a scan message the trimmed index 0 plus a space plus index
		/// 1.
		/// </summary>
		private string GetMessageData()
		{
			bool boolIsScanMessage = false;
			string stringReturn = null;

			// Matches "Scanning" anywhere in the first line, ignoring case with invariant culture
			// rules.
			if ((m_ArrayOfMessageLines.Length != 0) && 
				(m_ArrayOfMessageLines[0].IndexOf("Scanning", StringComparison.InvariantCultureIgnoreCase) != -1))
			{
				boolIsScanMessage = true;
			}

			//Process the scan related events ("Scanning drive CDROM.(\Device\CdRom0)")
			if (boolIsScanMessage == true)
			{
				string stringMessageLine1 = m_ArrayOfMessageLines[0].Trim();
				if(m_ArrayOfMessageLines.Length >= 2)
				{
					// For example, lines "Scanning drive CDROM." and "(\Device\CdRom0)" join into
					// "Scanning drive CDROM. (\Device\CdRom0)"; a one-line scan message is
					// returned alone.
					stringMessageLine1 = stringMessageLine1 + " ";
					stringMessageLine1 = stringMessageLine1 + m_ArrayOfMessageLines[1];
				}
				stringReturn = stringMessageLine1;
			}
			else
			{
				// Not trimmed here; AddUnCommonData trims the returned text.
				stringReturn = m_ArrayOfMessageLines[0];
			}

			return stringReturn;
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
