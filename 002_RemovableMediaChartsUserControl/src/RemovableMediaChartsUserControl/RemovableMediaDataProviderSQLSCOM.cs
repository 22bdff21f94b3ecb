/*
 * Supplies RemovableMediaDataProviderSQL with a provider name and an event-view query; all other
 * behaviour is inherited.
 */
using System;
using System.Data.SqlClient;
using System.Windows;

namespace RemovableMediaChartsUserControl
{
    class RemovableMediaDataProviderSQLSCOM : RemovableMediaDataProviderSQL
    {
        public const String m_DataSourceNameSQLSCOM = "SCOM DB";

        const String m_stringRemovableMediaDataProviderSQLSCOM = "RemovableMediaDataProviderSQLSCOM.";

        const String m_stringQueryStringSQLSCOM = "SELECT Event.vEvent.EventDisplayNumber, \r\n                 Event.vEvent.DateTime, \r\n                 vEventLoggingComputer.ComputerName, \r\n                 Event.vEventDetail.RenderedDescription\r\n            FROM Event.vEvent INNER JOIN\r\n                vEventLoggingComputer ON \r\n                Event.vEvent.LoggingComputerRowId = vEventLoggingComputer.EventLoggingComputerRowId \r\n            INNER JOIN\r\n                Event.vEventDetail ON Event.vEvent.EventOriginId = Event.vEventDetail.EventOriginId \r\n            WHERE Event.vEvent.DateTime > @latestDateTime";

        public RemovableMediaDataProviderSQLSCOM(SettingsDataSource SettingsDataSource_in)
            : base(SettingsDataSource_in, m_stringRemovableMediaDataProviderSQLSCOM, m_stringQueryStringSQLSCOM)
        {
        }
    }
}
