/*
 * Holds one status message record: its id, the time it was generated, the machine name and up to
 * 15 message strings set by index.
 */
using System;

namespace RemovableMediaChartsUserControl
{
    public class SCCMStatusMessageClass
    {
        public long longMessageID; // ID 
        public DateTime DateTimeGenerated; // Generated DateTime
        public string MachineName;
        public string[] Message;

        public SCCMStatusMessageClass(long longMessageID_in, DateTime DateTimeGenerated_in, string MachineName_in)
        {
            longMessageID = longMessageID_in;
            DateTimeGenerated = DateTimeGenerated_in;
            MachineName = MachineName_in;
            Message = new string[15];
        }

        public void AppendToMessage(UInt32 index_in, string Message_in)
        {
            // Indexes 0 to 14 are valid; 15 or more throws IndexOutOfRangeException.
            Message[index_in] = Message_in;
        }
    }
}
