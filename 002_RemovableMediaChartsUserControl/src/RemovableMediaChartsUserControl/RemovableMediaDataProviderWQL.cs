/*
 * Abstract data provider that reads status messages for the component "secRMM" from SCCM through
 * WQL and feeds each one to ProcessEventRecord. GetSecRMMData passes GetSecRMMDataInternal to the
 * base class's GetData. That method checks the connection, builds a query from the base's
 * reference time, runs it with ExecuteQuery, and groups the joined rows by RecordID into whole
 * messages. Only then are the messages handed on, and only if nothing failed. Subclasses supply
 * Test and CheckConnection overrides, while the base class supplies the connection flag, error
 * text and counters shared across calls.
 */
using System;
using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;
using System.Management;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;

namespace RemovableMediaChartsUserControl
{
    public abstract class RemovableMediaDataProviderWQL : RemovableMediaDataProviderBaseClass, RemovableMediaDataProviderInterface
    {
        public abstract bool Test();
        /// <summary>
        /// With a limit of 1, ExecuteQuery tries once and rethrows the first SmsException without
        /// sleeping.
        /// </summary>
        private readonly int m_intAttemptLimit = 1;
        protected WqlConnectionManager m_WqlConnectionManager;
        public RemovableMediaDataProviderWQL(SettingsDataSource SettingsDataSource_in, string stringRemovableMediaDataProviderName_in) : 
            base(stringRemovableMediaDataProviderName_in, SettingsDataSource_in) { }

        /// <summary>
        /// The finalizer releases the WQL connection manager if a subclass created one.
        /// </summary>
        ~RemovableMediaDataProviderWQL()
        {
            if (m_WqlConnectionManager != null)
                m_WqlConnectionManager.Dispose();
        }

        /// <summary>
        /// This version only counts the attempt and signals m_ManualResetEvent; it always returns
        /// false and never sets m_boolConnected, which is left to overrides.
        /// </summary>
        public virtual bool CheckConnection(string stringChartName_in)
        {
            var boolRetValue = false;

            m_intConnectionAttempts++;

            m_ManualResetEvent.Set();
            return boolRetValue;
        }

        public void GetSecRMMData(string stringChartName_in, ulong ulongCalledGetSecRMMDataCount_in)
        {
            base.GetData(GetSecRMMDataInternal, stringChartName_in, ulongCalledGetSecRMMDataCount_in);
        }

        public int GetSecRMMDataInternal(string stringChartName_in, ulong ulongCalledGetSecRMMDataCount_in)
        {
            var intRetValue = 0;

            // The return value is ignored; the m_boolConnected field decides whether the query
            // runs.
            CheckConnection(stringChartName_in);

            if (m_boolConnected)
            {
                // The join returns one row per insertion string and attribute, so several rows
                // share one RecordID and are merged here.
                var dictionarySCCMStatusMessageClass = new Dictionary<UInt64, SCCMStatusMessageClass>();

                try
                {
                    var WQLQuery = GetQuery();

                    var oResultObjectCollection = ExecuteQuery(WQLQuery);

                    if (oResultObjectCollection != null)
                    {
                        // The results are disposed also when a row fails or the provider throws.
                        using (oResultObjectCollection)
                        {
                            foreach (IResultObject r in oResultObjectCollection)
                            {
                                using (r)
                                {
                                    // "b" and "c" are the aliases from GetQuery; each joined row
                                    // exposes them as embedded objects.
                                    var rB = (ManagementBaseObject)r["b"].ObjectValue;
                                    var rC = (ManagementBaseObject)r["c"].ObjectValue;
                            
                                    try
                                    {
                                        var RecordID = Convert.ToUInt64(rC["RecordID"]);

                                        var MessageID = Convert.ToInt64(rB["MessageID"]);
                                        var DateTimeGenerated = ManagementDateTimeConverter.ToDateTime((string)rB["Time"]);                                
                                        var MachineName = (string)rB["MachineName"];

                                        var insstrvalue = (string)rC["insstrvalue"];
                                        var InsStrIndex = Convert.ToUInt32(rC["InsStrIndex"]);

                                        SCCMStatusMessageClass SCCMStatusMessage = null;

                                        // The first row of a RecordID creates the message from b's
                                        // fields; later rows only add their insertion string.
                                        if (!dictionarySCCMStatusMessageClass.ContainsKey(RecordID))
                                        {
                                            SCCMStatusMessage = new SCCMStatusMessageClass(MessageID, DateTimeGenerated, MachineName);

                                            dictionarySCCMStatusMessageClass.Add(RecordID, SCCMStatusMessage);
                                        }
                                        else
                                        {
                                            SCCMStatusMessage = dictionarySCCMStatusMessageClass[RecordID];
                                        }

                                        if (SCCMStatusMessage != null)
                                        {
                                            // Fragments are stored by InsStrIndex and later
                                            // concatenated by string.Join with a null separator,
                                            // which means no separator.
                                            SCCMStatusMessage.AppendToMessage(InsStrIndex, insstrvalue);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        m_stringExceptionMessage = "Failed to retrieve Removable Media data from SCCM.\nError:\n" + e.Message + "\n" + m_stringRemovableMediaDataProviderName + "GetSecRMMData(3)";
                                        ShowError();
                                        // One bad row stops reading the rest; the using blocks
                                        // still dispose the row and the collection.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        m_stringExceptionMessage = "Failed to retrieve Removable Media data from SCCM.\nError:\nIResultObject is null\n" + m_stringRemovableMediaDataProviderName + "GetSecRMMData(2)";
                        ShowError();
                    }
                }
                catch (SmsException e)
                {
                    m_stringExceptionMessage = "Failed to retrieve Removable Media data from SCCM.\nError:\n" + e.Message + "\n" + e.Details + "\n" + m_stringRemovableMediaDataProviderName + "GetSecRMMData(1)";
                    ShowError();
                }

                // Records are processed only when no error text was recorded above, so a failure
                // discards everything gathered in this call.
                if (m_stringExceptionMessage.Length == 0)
                {
                    Trace.WriteLine(string.Format(m_stringRemovableMediaDataProviderName + "GetSecRMMData: {0} SCCM returned {1} records.", stringChartName_in, dictionarySCCMStatusMessageClass.Count));

                    m_intRecordsRetrievedCount = 0;

                    foreach (var pair in dictionarySCCMStatusMessageClass)
                    {
                        var stringMessage = string.Join(null, pair.Value.Message);

                        // intRetValue ends as the result of the last record; it stays 0 when there
                        // were no records or no connection.
                        intRetValue = ProcessEventRecord(stringChartName_in, pair.Value.longMessageID, pair.Value.DateTimeGenerated,
                                                         pair.Value.MachineName, stringMessage, enumDateTimeFormat.UTC);

                        if (intRetValue == (int)Err.ERROR_SUCCESS)
                        {
                            m_intRecordsRetrievedCount++;
                        }
                    }

                    // Counts only calls whose retrieval finished without an error.
                    m_ulongCalledGetSecRMMDataCount++;
                }
            }

            return intRetValue;
        }

        private string GetQuery()
        {
            // Joins each status message to its insertion strings and attributes on RecordID,
            // limited to messages newer than the reference time.
            const string cs_stringQueryFormat = @"SELECT b.MessageID, b.Time, b.MachineName, c.insstrvalue, c.RecordID, c.InsStrIndex,  "
                                              + @"d.attributevalue FROM SMS_StatusMessage b JOIN SMS_StatMsgInsStrings c ON b.RecordID = c.RecordID "
                                              + @"JOIN SMS_StatMsgAttributes d ON c.RecordID = d.RecordID WHERE b.Component = ""secRMM"" AND b.Time > '{0}'";

            var dateTimeReference = GetTimeForQueryWhereClauseAsDateTime(enumDateTimeFormat.UTC);

            // The invariant culture keeps digits and separators independent of the thread's
            // culture; the time is taken in UTC to match the UTC handling in ProcessEventRecord.
            var stringReferenceTime = dateTimeReference.ToString("yyyy-MM-dd HH:mm:ss:fff", CultureInfo.InvariantCulture);

            return string.Format(CultureInfo.InvariantCulture, cs_stringQueryFormat, stringReferenceTime);
        }

        private IResultObject ExecuteQuery(string stringWQLQuery_in)
        {
            IResultObject oResultObjectCollection = null;

            var intCurrentAttempt = 0;

            // Post-increment: with a limit of 1, the first test compares 0 and lets the call run,
            // and the second compares 1 and stops, so there is one attempt at most.
            while (oResultObjectCollection == null && intCurrentAttempt++ != m_intAttemptLimit)
            {
                try
                {
                    oResultObjectCollection = m_WqlConnectionManager.QueryProcessor.ExecuteQuery(stringWQLQuery_in);
                }
                catch (SmsException e)
                {
                    if (intCurrentAttempt == m_intAttemptLimit)
                        throw e;

                    // Waits one second times the attempt number before retrying; this is reached
                    // only when the limit is above 1.
                    Thread.Sleep(intCurrentAttempt * 1000);
                }
                finally
                {
                    // Runs after every attempt, whether it succeeded or threw.
                    CancelDataRetrievalThread();
                }
            }

            // A null result reaches the caller, which reports it as "IResultObject is null".
            return oResultObjectCollection;
        }
    }
}
