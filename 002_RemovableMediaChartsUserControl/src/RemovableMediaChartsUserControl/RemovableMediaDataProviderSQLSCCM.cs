/*
 * Supplies RemovableMediaDataProviderSQL with a provider name and a status-message query; the
 * connection, impersonation and row reading all come from the base class.
 */
using System;
using System.Data.SqlClient;

namespace RemovableMediaChartsUserControl
{
    class RemovableMediaDataProviderSQLSCCM : RemovableMediaDataProviderSQL
    {
        public const String m_DataSourceNameSQLSCCM = "SCCM DB";

        const String m_stringRemovableMediaDataProviderSQLSCCM = "RemovableMediaDataProviderSQLSCCM.";

        const String m_stringQueryStringSQLSCCM = "select stat.MessageID, stat.Time, stat.MachineName, stuff((select '' + stat2.InsStrValue from vStatusMessageInsStrs AS stat2 where stat2.RecordID = stat.RecordID for xml path('')), 1,0,'') from vStatusMessages AS stat LEFT OUTER JOIN vStatusMessageInsStrs AS ins ON stat.RecordID = ins.RecordID where (stat.MessageType = 768 AND stat.Component = N'secRMM') and ins.InsStrIndex=0 and stat.Time > @latestDateTime";

        public RemovableMediaDataProviderSQLSCCM(SettingsDataSource SettingsDataSource_in)
            : base(SettingsDataSource_in, m_stringRemovableMediaDataProviderSQLSCCM, m_stringQueryStringSQLSCCM)
        {
        }
    }
}
