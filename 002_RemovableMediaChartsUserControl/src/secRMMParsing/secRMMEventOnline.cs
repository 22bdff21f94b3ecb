using System;
using System.Collections.Generic;

namespace secRMMParsing
{
	/// <summary>
	/// Parses the device online event and gathers the tagged additional info sections found from
	/// line 4 onward.
	/// </summary>
	[Serializable]
	public class secRMMEventOnline : secRMMEventBaseClass
	{
		private const int m_intLineForUser = 3;
		private const int m_intLineForAdditionalInfo = 4;

		public const string m_stringEventName = "ONLINE";

		// Additional SmartPhone Info:
		//  - new format: integers as strings separated by commas
		//     item count, item index1, .. item indexN
		// 	   device state, hwDevicePath length, hwDevicePath, 
		// 	   SmartPhone State, 1
		//  - old format: map of string String pairs "myKey == myValue, myKey1 == myValue1"
		//     { { DevicePnPDeviceID, myDevicePath }, { SmartPhoneState, 1 } }
		public const string m_stringAdditionalSmartPhoneInfoPrefix = "Additional SmartPhone Info:";

		// Additional Mobile Device Info:
		//  - map of string String pairs "myKey == myValue, myKey1 == myValue1"
		//     { { SerialNumber, 630fe35f }, { MobileDeviceID, wpd#vid_22b8&pid_4280 }, { MobileDeviceState, locked/unlocked } }
		public const string m_stringAdditionalMobileDeviceInfoPrefix = "Additional Mobile Device Info: ";

		// Additional CD/DVD Info:
		//  - map of string String pairs "myKey == myValue, myKey1 == myValue1"
		//     { { DeviceTypeOriginal, CDROMDrive }, { CDBurnerFeatures, AgentCDDVDBurningSmartFunctionalityAvailable } }
		public const string m_stringAdditionalCdDvdInfoPrefix = "Additional CD/DVD Info:";

		// Additional Smart Card Info:
		//  - map of string String pairs "myKey == myValue, myKey1 == myValue1"
		//     { { SmartCardReader, { SmartCardOriginalDevicePathOrDeviceInstanceId, sadfasdfasd }, { SmartCardCdInternalId, safasd }, { SerialNumber, 5110C2FFFFFF }, { SmartCardAll, { { 3i166Valkyrie ReaderD0 0 0 7 }, { #{38cf7f1a-a542-4e8c-85b1-b722c3e224e6}\SplitReader_USB_Device\SmartCardReader00000000 }, { aediji }, { 5110C2FFFFFF }, { keep_alive }, { (startGuid)38cf7f1a-a542-4e8c-85b1-b722c3e224e6gp_file2registry.exe (endGuid) }, { dcsasdfasd }, { dasfasd } } }, { SmartCardKeepAlive, 2 }

		//	   Windows Hello (Was 'Windows Hello For Business')
		//  - map of string String pairs "myKey == myValue, myKey1 == myValue1"
		//     { { WindowsHello, { WindowsHelloOriginalDevicePathOrDeviceInstanceId, sadfasdfasd }, { WindowsHelloInternalId, safasd }, { SerialNumber, 5110C2FFFFFF }, { WindowsHelloAll, { WindowsHelloOriginalDevicePathOrDeviceInstanceId, sadfasdfasd }, { WindowsHelloInternalId, safasd }, { SerialNumber, 5110C2FFFFFF } }, { WindowsHelloKeepAlive, 2 }
		public const string m_stringAdditionalSmartCardInfoPrefix = "Additional Smart Card Info:";

		// Additional Finger Print Info:
		//  - map of string String pairs "myKey == myValue, myKey1 == myValue1"
		//     { { FingerPrintOriginalDevicePathOrDeviceInstanceId, safasf }, { FingerPrintCdInternalId, asdfdf }, { SerialNumber, 5b030a00 }, { FingerPrintAll, { { safasf }, { 5b030a00 }, { SynapticsSON } } }, { FingerPrintKeepAlive, 2 } }
		public const string m_stringAdditionalFingerPrintInfoPrefix = "Additional Finger Print Info:";

		// Additional Azure VC Info:
		//  - map of string String pairs "myKey == myValue, myKey1 == myValue1"
		//     { { AzureVC, { AzureVCOriginalDevicePathOrDeviceInstanceId, sadfasf }, { AzureVCCdInternalId, sadfasfda }, { SerialNumber, 9A238C2FFFFF }, { AzureVCAll, { { 3i166Valkyrie ReaderD0 0 0 5 }, { aisjgai }, { 6gffffdsaa }, { 1A238C2FFFFF }, { keep_alive }, { \\?\ROOT#3i166Valkyrie#0000#{93342316-F39A-494F-9376-435985A6843E}\{C72AEF7E-E7DF-47FF-BCB3-A0D3D7EFC694} } } }, { AzureVCKeepAlive, 5 } }
		public const string m_stringAdditionalQrCodeInfoPrefix = "Additional Azure VC Info:";
		
		// Additional Mobile Device Info:    <-- [//===Intune Data===] line is a marker that the following 5 additional lines are Intune 
		//  - new format: enhanced map of key/value pairs separated by commas, may be split across multiple lines
		//     {{ Manufacturer, Apple }}, {{ Model, iPhone17,2 }}, {{ DeviceID, <device id> }}
		public const string m_stringAdditionalMobileDeviceIntuneMarker = "//===Intune Data===";
		
		// Additional BitLocker Info:
		//  - new format: string representation of a BitLocker object
		//     {{ BitLockerVolume, Microsoft.BitLocker.Structures.BitLockerVolume }}, {{ AutomaticDiskEncryption, True }}, {{ BitLockerStartupKeyOnUsb, False }}, {{ BitLockerSearchPin, False }}, {{ DiskEncryptionHardwareSupported, False }}, {{ DiskEncryptionStatus, DecryptionInProgress }}, {{ BitLockerProtectionStatus, Off }}, 
		//     {{ BitLockerPercentComplete, 49% }}, {{ BitLockenEncryptionMethod, XtsAes128 }}, {{ BitLockerVolumeRecoveryPasswordBackupStatus, True }}, {{ VolumeIdentifier, 82DBFE6B }}, {{ VolumeLetter, D }}, {{ VolumeMethod, FullEncryption }}, {{ ParentDevice, Device:TOSHIBA_MQ01ABF050:39104F50B3451 }}
		public const string m_stringAdditionalBitLockerInfo = "BitLocker";
		
		// Additional Hypervisor Info:
		//  - map of string String pairs
		//     {{ Hypervisor, vSphere }}, {{ Ipv4Address, <address> }}, {{ MacAddress, <mac address> }}
		public const string m_stringAdditionalHypervisorPrefix = "Hypervisor:";
		
		// Additional Device Mounted On Info:
		//  - map of string String pairs
		//     {{ DeviceMountedOn, <host name> }}
		public const string m_stringAdditionalDeviceMountedOnPrefix = "Device mounted on:";
	

		public secRMMEventOnline(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		public override void AddUnCommonData()
		{
			string stringAdditionalInfo = "";

			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData(m_ArrayOfMessageLines[m_intLineForDevice]);
			ProcessFilesData("", "");
			ProcessProgramData("");
			ProcessMessageData("");
			ProcessPropertyAndConfigurationData("", "", "", "", "", "");
			
			{
				//Read all the lines of the message to eliminate the effect of event info field being 
				//split across multiple lines - eg <\n> characters appearing before the <Additional Event Info:> tag.
				string stringAdditionalEventDataAcrossAllLines = "";
				// Lines are joined with no separator, so a section split across lines becomes
				// continuous text; with fewer than five lines the result is empty.
				for (int intCurrentLineCount = m_intLineForAdditionalInfo; intCurrentLineCount <= m_ArrayOfMessageLines.Length - 1; intCurrentLineCount++)
				{
					//If there is no empty lines in between the event info statements in the event message,
					//then the lines are read in under a single string value. 
					stringAdditionalEventDataAcrossAllLines = stringAdditionalEventDataAcrossAllLines                                         + m_ArrayOfMessageLines[intCurrentLineCount];
				}

				//An online event message can contain information pertaining to one or more of the following
				// -> SmartPhone, 
				// -> Mobile Device, 
				// -> CD or DVD, 
				// -> Smart Card or 
				// -> Finger print 
				string[] stringsAdditionalInfoTag = new string[] 
				{ m_stringAdditionalSmartPhoneInfoPrefix
				, m_stringAdditionalMobileDeviceInfoPrefix
				, m_stringAdditionalCdDvdInfoPrefix
				, m_stringAdditionalSmartCardInfoPrefix
				, m_stringAdditionalFingerPrintInfoPrefix
				, m_stringAdditionalQrCodeInfoPrefix
				, m_stringAdditionalMobileDeviceIntuneMarker
                , m_stringAdditionalBitLockerInfo
                , m_stringAdditionalHypervisorPrefix
                , m_stringAdditionalDeviceMountedOnPrefix
				};
				
				int[] intsPrefixOccurrencePositions = new int[stringsAdditionalInfoTag.Length];
				int intCountOfInfoPrefixOccurrences = 0;

				//Create a sorted dictionary of information prefix as value and the position of occurrence as key. 
				//The event info section of the string containing the information compiled using this dictionary will 
				//contain information in the same order in which the prefix appears in the event string.
				SortedDictionary<int, string> sdktInfoPrefixForCorrectPosition = new SortedDictionary<int, string>();
				// IndexOf gives only the first occurrence of each tag. Two tags found at the same
				// position would throw in SortedDictionary.Add.
				for(int intPrefixIndex = 0; intPrefixIndex < stringsAdditionalInfoTag.Length; intPrefixIndex++)
				{
					// The "BitLocker" tag can also match inside other text, which then starts a
					// separate section at that point.
					intsPrefixOccurrencePositions[intPrefixIndex] = stringAdditionalEventDataAcrossAllLines.IndexOf(stringsAdditionalInfoTag[intPrefixIndex], StringComparison.CurrentCultureIgnoreCase);
					if(intsPrefixOccurrencePositions[intPrefixIndex] != -1)
					{
						intCountOfInfoPrefixOccurrences ++;
						sdktInfoPrefixForCorrectPosition.Add(intsPrefixOccurrencePositions[intPrefixIndex], stringsAdditionalInfoTag[intPrefixIndex]);
					}
				}

				//Grab the position of prefix occurrence from the dictionary
				int[] intPrefixPositionsFromDictionary = new int[intCountOfInfoPrefixOccurrences];
				// The keys come out in ascending order, so each section runs from its tag to the
				// next tag found, or to the end of the text.
				sdktInfoPrefixForCorrectPosition.Keys.CopyTo(intPrefixPositionsFromDictionary, 0);

				//Grab information prefix from the dictionary
				string[] stringAdditionalInfoTag = new string[intCountOfInfoPrefixOccurrences];
				sdktInfoPrefixForCorrectPosition.Values.CopyTo(stringAdditionalInfoTag, 0);

				//Store read information relating to the identified prefix
				Dictionary<string, string> dictAdditionalInfo = new Dictionary<string, string>();
				
				for (int intPrefixCount = 0; intPrefixCount < intPrefixPositionsFromDictionary.Length; intPrefixCount ++)
				{
					string stringInfo;
					if(intPrefixCount < intPrefixPositionsFromDictionary.Length - 1)
					{
						// For example, with tags at positions 0 and 40, the first section is
						// characters 0 to 39.
						int intInformationLength = intPrefixPositionsFromDictionary[intPrefixCount + 1] - intPrefixPositionsFromDictionary[intPrefixCount];
						stringInfo = stringAdditionalEventDataAcrossAllLines.Substring(intPrefixPositionsFromDictionary[intPrefixCount], intInformationLength);
					}
					else
					{
						stringInfo = stringAdditionalEventDataAcrossAllLines.Substring(intPrefixPositionsFromDictionary[intPrefixCount]);
					}
					// The result of Replace is discarded, so each section keeps its tag text, which
					// GetHTMLColor reads to tell phone, mobile device and BitLocker sections.
					stringInfo.Replace(stringAdditionalInfoTag[intPrefixCount], "");
					dictAdditionalInfo.Add(stringAdditionalInfoTag[intPrefixCount], stringInfo);
				}

				//Inside an infomation bracket seperate all items by a new line - so they can be outputted in different lines in a cell 
				//eg { SmartPhone info, (item 1), (item 2), (item 3), (item 4), (item 5) }  
				foreach (KeyValuePair<string, string> kvp in dictAdditionalInfo)
				{
					// Non-Intune sections are added first, each on a new line, and empty sections
					// are skipped.
					if ((kvp.Value.Trim().Length != 0) && (kvp.Key != m_stringAdditionalMobileDeviceIntuneMarker))
					{
						if (stringAdditionalInfo.Length != 0 && !stringAdditionalInfo.EndsWith("\n"))
						{
							stringAdditionalInfo += "\n";
						}
						stringAdditionalInfo += kvp.Value;
					}
				}
				
				//Print the mobile device intune properties as lines instead of just one arbitrarily long line
				foreach (KeyValuePair<string, string> kvp in dictAdditionalInfo)
				{
					if ((kvp.Value.Trim().Length != 0) && (kvp.Key == m_stringAdditionalMobileDeviceIntuneMarker))
					{
						if (stringAdditionalInfo.Length != 0 && !stringAdditionalInfo.EndsWith("\n"))
						{
							stringAdditionalInfo += "\n";
						}
						// The Intune section is split at commas so each property shows on its own
						// line; a comma inside a value such as "iPhone17,2" splits it too.
						string[] intuneInfo = kvp.Value.Split(',');
						foreach (string stringIntuneProperty in intuneInfo)
						{
							if (stringIntuneProperty.Length != 0)
							{
								if (stringAdditionalInfo.Length != 0 && !stringAdditionalInfo.EndsWith("\n"))
								{
									stringAdditionalInfo += "\n";
								}
								stringAdditionalInfo += stringIntuneProperty;
							}
						}
					}
				}
				
			}
			
			//additionalBitlockerInfo split bit of code
			int bitlockerIndex = m_ArrayOfMessageLines[m_intLineForUser].IndexOf(m_stringAdditionalBitLockerInfo, StringComparison.CurrentCultureIgnoreCase);
			if (bitlockerIndex != -1)
			{
				stringAdditionalInfo = m_ArrayOfMessageLines[m_intLineForUser].Substring(bitlockerIndex);
			}
			
			// The message must have at least four lines, since line 3 is read without a check.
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
