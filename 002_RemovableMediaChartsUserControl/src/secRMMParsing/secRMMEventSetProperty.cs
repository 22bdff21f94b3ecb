using System;
using System.Resources;

namespace secRMMParsing {
	[Serializable]
	public class secRMMEventSetProperty : secRMMEventBaseClass {
		private const int m_intLineForUser = 1;
		private const int m_intLineForPropertyAction = 2;
		private const int m_intLineForPropertyName = 3;
		private const int m_intLineForPropertyValue = 4;
		/// <summary>
		/// These four indexes are mutable fields, not constants, because ProcessPropertyData2
		/// lowers them for actions whose message has fewer lines. Their starting values are the
		/// layout of a changed action.
		/// </summary>
		private int m_intLineForPreviousPropertyValue = 5;
		private int m_intLineForPropertySetFor = 6;
		private int m_intLineForPropertyOperationStatus = 7;
		private int m_intLineForAdditionalEventInfo = 8;

		public const string m_stringEventName = "Property change";

		private const string m_stringPropertyNameKeyword = "Property name: ";
		private const string m_stringPropertyActionKeyword = "Action: secRMM Property ";
		private const string m_stringPropertyNewPropertyValueKeyword = "New property value: ";
		private const string m_stringPropertyPropertyValueKeyword = "Property value: ";
		private const string m_stringPropertyPreviousPropertyValueKeyword = "Previous property value: ";
		private const string m_stringPropertySetFor = "Property set for: ";
		private const string m_stringPropertyOperationStatusKeyword = "Status: ";
		private const string m_stringAdditionalEventInfoTag = "Additional Event Info: ";
		
		public secRMMEventSetProperty(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in) : base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName) { }
		
		public override void AddUnCommonData() {
			ProcessUserData(m_ArrayOfMessageLines[m_intLineForUser]);
			ProcessDeviceData("");
			ProcessFilesData("", "");
			ProcessProgramData("");
			ProcessMessageData("");
			ProcessPropertyData2();
			// The length check uses the index after ProcessPropertyData2 has shifted it. For
			// example, a cleared action moves it to 7, so eight lines are enough. Shorter messages
			// leave ProcessAdditionalInfoData uncalled.
			if (m_ArrayOfMessageLines.Length >= (m_intLineForAdditionalEventInfo + 1)) {
				ProcessAdditionalInfoData(m_ArrayOfMessageLines[m_intLineForAdditionalEventInfo].Replace(m_stringAdditionalEventInfoTag, ""));
			}
		}

		/// <summary>
		/// Each Replace removes its label wherever it appears in the line, not only at the start.
		/// For example, "Action: secRMM Property changed" becomes "changed", which selects the case
		/// below.
		/// </summary>
		private void ProcessPropertyData2() {
			string stringPropertyName = m_ArrayOfMessageLines[m_intLineForPropertyName].Replace(m_stringPropertyNameKeyword, "");
			string stringPropertyAction = m_ArrayOfMessageLines[m_intLineForPropertyAction].Replace(m_stringPropertyActionKeyword, "");
			string stringPropertyNewValue = null;
			string stringPropertyPreviousValue = "";
			string stringPropertySetFor = "";
			string stringPropertyOperationStatus = "";
			// Layouts by action: changed reads value 4, previous 5, set-for 6, status 7, info 8.
			// Unchanged and created read value 4, set-for 5, status 6, info 7. Cleared reads
			// previous 4, set-for 5, status 6, info 7. Any other action reads set-for 4, status 5,
			// info 6.
			switch (stringPropertyAction) {
				case "changed":
				stringPropertyNewValue = m_ArrayOfMessageLines[m_intLineForPropertyValue];
				break;

				case "unchanged":
				stringPropertyNewValue = m_ArrayOfMessageLines[m_intLineForPropertyValue];
				m_intLineForPropertyOperationStatus--;
				m_intLineForPropertySetFor--;
				m_intLineForAdditionalEventInfo--;
				break;

				case "created":
				stringPropertyNewValue = m_ArrayOfMessageLines[m_intLineForPropertyValue];
				m_intLineForPropertyOperationStatus--;
				m_intLineForPropertySetFor--;
				m_intLineForAdditionalEventInfo--;
				break;

				case "cleared":
				m_intLineForPreviousPropertyValue--;
				m_intLineForPropertyOperationStatus--;
				m_intLineForPropertySetFor--;
				m_intLineForAdditionalEventInfo--;				
				break;

				case "unchanged, cleared":
				// Any action string not matched above takes this two-line shift and gets an empty
				// new value. This includes an action line without the expected label.
				default:
				m_intLineForPropertyOperationStatus -= 2;
				m_intLineForPropertySetFor -= 2;
				m_intLineForAdditionalEventInfo -= 2;
				break;
			}
			if (stringPropertyNewValue != null) {
				// Both the new-value label and the plain value label are stripped, so either form
				// of the line yields the bare value.
				stringPropertyNewValue = stringPropertyNewValue.Replace(m_stringPropertyNewPropertyValueKeyword, "").Replace(m_stringPropertyPropertyValueKeyword, "");
			}
			else {
				stringPropertyNewValue = "";
			}
			// Only these two actions read a previous value; for the others it stays empty.
			if ((stringPropertyAction == "changed") || (stringPropertyAction == "cleared")) {
				stringPropertyPreviousValue = m_ArrayOfMessageLines[m_intLineForPreviousPropertyValue].Replace(m_stringPropertyPreviousPropertyValueKeyword, "");
			}
			stringPropertySetFor = m_ArrayOfMessageLines[m_intLineForPropertySetFor].Replace(m_stringPropertySetFor, "");
			stringPropertyOperationStatus = m_ArrayOfMessageLines[m_intLineForPropertyOperationStatus].Replace(m_stringPropertyOperationStatusKeyword, "");
			ProcessPropertyAndConfigurationData(stringPropertyName, stringPropertyAction, stringPropertyNewValue, stringPropertyPreviousValue, stringPropertySetFor, stringPropertyOperationStatus);
		}

		public override bool SupportsColumn(int intColumnNumber_in) {
			bool boolReturnValue = true;
			if (!SupportsColumnCommon(intColumnNumber_in)) {
				FieldOffset enumColumn = (FieldOffset)intColumnNumber_in;
				switch (enumColumn) {
					case FieldOffset.PropertyAction:
					case FieldOffset.PropertyName:
					case FieldOffset.PropertyOperationStatus:
					case FieldOffset.PreviousPropertyValue:
					case FieldOffset.ConfigurationTarget:
					case FieldOffset.PropertyValue:

					case FieldOffset.User:
					case FieldOffset.UserProgDir:

					boolReturnValue = true;
					break;

					default:
					boolReturnValue = false;
					break;
				}
			}
			return boolReturnValue;
		}
	}
}
