/*
 * Holds a record whose columns are set directly rather than parsed from a message. The constructor
 * gives "GENERIC" to the base class as event name, AddUnCommonData does nothing, and
 * SupportsColumn accepts every column number. Callers build the object and then call Fill with one
 * string per column. Fill removes the list's first entry and adds all the values in parameter
 * order, so Fill must come after construction.
 */
using System;

namespace secRMMParsing
{
	[Serializable]
	public class secRMMEventGeneric : secRMMEventBaseClass
	{
		/// <summary>
		/// This name only reaches the base constructor; the Event column gets whatever name is
		/// passed to Fill.
		/// </summary>
		public const string m_stringEventName = "GENERIC";

		public secRMMEventGeneric(long longInstanceId_in, DateTime DateTimeGenerated_in, string stringMachineName_in, string stringMessage_in)
			: base(longInstanceId_in, DateTimeGenerated_in, stringMachineName_in, stringMessage_in, m_stringEventName)
		{
		}

		// Every column value is supplied by Fill, so nothing is parsed from the message here.
		public override void AddUnCommonData()
		{
		}

		// A record filled from the log carries all 25 columns, so each one is relevant.
		public override bool SupportsColumn(int intColumnNumber_in)
		{
			return true;
		}

		/// <summary>
		/// Takes 25 strings and adds each with AddValue, tagged by its FieldOffset. The AddValue
		/// calls follow the parameter order, so adding a column means adding a parameter and a
		/// matching call.
		/// </summary>
		public void Fill(string stringEventName_in,
						 string stringTime_in,
						 string stringComputer_in,
						 string stringUser_in,
						 string stringUserSID_in,
						 string stringDrive_in,
						 string stringVolume_in,
						 string stringDeviceDescription_in,
						 string stringSerialNumber_in,
						 string stringModel_in,
						 string stringInternalID_in,
						 string stringTargetFile_in,
						 string stringSourceFile_in,
						 string stringSourceFileSize_in,
						 string stringSourceFileLastWrite_in,
						 string stringProgramName_in,
						 string stringProgramPID_in,
						 string stringMessage_in,
						 //Information exposed in aggregated columns
						 string stringPropertyName_in,
						 string stringPropertyAction_in,
						 string stringPropertyValue_in,
						 string stringPreviousPropertyValue_in,
						 string stringConfigurationTarget_in,
						 string stringPropertyOperationStatus_in,
						 string stringAdditionalProgramInfo_in
			)
		{    
			// Drops the entry already at index 0 of ListColumValues before the 25 values are
			// added.
			ListColumValues.RemoveAt(0);

			// The event name supplied here can differ from the "GENERIC" name given to the base
			// constructor.
			AddValue(stringEventName_in, FieldOffset.Event);
			AddValue(stringTime_in, FieldOffset.Time);
			AddValue(stringComputer_in, FieldOffset.Computer);
			AddValue(stringUser_in, FieldOffset.User);
			AddValue(stringUserSID_in, FieldOffset.UserSID);
			AddValue(stringDrive_in, FieldOffset.Drive);
			AddValue(stringVolume_in, FieldOffset.Volume);
			AddValue(stringDeviceDescription_in, FieldOffset.DeviceDescription);
			AddValue(stringSerialNumber_in, FieldOffset.SerialNumber);
			AddValue(stringModel_in, FieldOffset.Model);
			AddValue(stringInternalID_in, FieldOffset.InternalID);
			AddValue(stringTargetFile_in, FieldOffset.TargetFile);
			AddValue(stringSourceFile_in, FieldOffset.SourceFile);
			AddValue(stringSourceFileSize_in, FieldOffset.SourceFileSize);
			AddValue(stringSourceFileLastWrite_in, FieldOffset.SourceFileLastWrite);
			AddValue(stringProgramName_in, FieldOffset.ProgramName);
			AddValue(stringProgramPID_in, FieldOffset.ProgramPID);
			// The message is added as passed in, with no trimming or tag removal.
			AddValue(stringMessage_in, FieldOffset.Message);
			AddValue(stringPropertyName_in, FieldOffset.PropertyName);
			AddValue(stringPropertyAction_in, FieldOffset.PropertyAction);
			AddValue(stringPropertyValue_in, FieldOffset.PropertyValue);
			AddValue(stringPreviousPropertyValue_in, FieldOffset.PreviousPropertyValue);
			AddValue(stringConfigurationTarget_in, FieldOffset.ConfigurationTarget);
			AddValue(stringPropertyOperationStatus_in, FieldOffset.PropertyOperationStatus);
			// AdditionalProgramInfo is the last of the 25 values added.
			AddValue(stringAdditionalProgramInfo_in, FieldOffset.AdditionalProgramInfo);
		}
	}
}
