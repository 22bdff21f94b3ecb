/*
 * Supplies RemovableMediaDataProviderSQL with a provider name and a query on one event table whose
 * columns already match the four ordinals the base class reads.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace RemovableMediaChartsUserControl
{
    class RemovableMediaDataProviderSQLStandalone : RemovableMediaDataProviderSQL
    {
        public const String m_DataSourceNameSQLStandalone = "secRMMCentral DB";

        const String m_stringRemovableMediaDataProviderSQLStandalone = "RemovableMediaDataProviderSQLStandalone.";

        const String m_stringQueryStringSQLStandalone = "SELECT EventID, \r\n                     TimeGenerated, \r\n                     ComputerName, \r\n                     Message\r\n            FROM secRMMTable \r\n            WHERE TimeGenerated > @latestDateTime";

        public RemovableMediaDataProviderSQLStandalone(SettingsDataSource SettingsDataSource_in)
            : base(SettingsDataSource_in, m_stringRemovableMediaDataProviderSQLStandalone, m_stringQueryStringSQLStandalone)
        {
        }
    }
}
