/*
 * Holds one dashboard data source's settings as properties and reads and writes the settings file
 * as an XML DataSet with its schema. When the file is missing, the data source table is built from
 * this class's public properties by reflection, so each property becomes a column of the same name
 * and type. That table gets one inactive row per known data source, and a second table holds a
 * single row with the debug flag off.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// One data source of the dashboard; the property names are the columns of the settings table
    /// that ConfigurationNavigationWindow.ToObject reads back.
    /// </summary>
    public class SettingsDataSource
    {
        #region Properties
        public string DataSourceName { get; set; }
        public string DataSourceType { get; set; }
        public string ConnectionValue1 { get; set; }
        public string ConnectionValue2 { get; set; }
        public string AuthenticationValue1 { get; set; }
        /// <summary>
        /// Stored encrypted, decrypted when read through ToObject.
        /// </summary>
        public string AuthenticationValue2 { get; set; }
        public string AdditionalValue1 { get; set; }
        /// <summary>
        /// The settings window sets this on one row and clears it on all the others.
        /// </summary>
        public bool boolActive { get; set; }
        public bool boolDebug { get; set; }
        #endregion

        public const string m_stringSettingsFileName = "secRMMRemovableMediaDashboardSettings.xml.config";
        public const string m_stringTableDataSources = "SettingsDataSource";
        public const string m_stringTableSettings = "Settings";
        public const string m_stringColumnDebugFlag = "boolDebugFlag";

        public SettingsDataSource()
        {
        }

        /// <summary>
        /// MemberwiseClone copies each property; as all are strings and bools, the copy shares no
        /// mutable state with the original.
        /// </summary>
        public SettingsDataSource ShallowCopy()
        {
            return (SettingsDataSource)this.MemberwiseClone();
        }

        #region Storage
        /// <summary>
        /// The settings file lies beside the charts' configuration file.
        /// </summary>
        public static string GetSettingsFile()
        {
            return Path.Combine(Path.GetDirectoryName(RemovableMediaConfig.Instance.GetConfigurationFile()), m_stringSettingsFileName);
        }

        /// <summary>
        /// Reads the data sources and the global debug flag; without a file, every known data source
        /// is listed and none is active.
        /// </summary>
        public static DataSet ReadSettings(string stringSettingsFile_in)
        {
            DataSet l_DataSet = new DataSet("RemovableMediaDashboardSettings");

            if (File.Exists(stringSettingsFile_in))
            {
                // ReadSchema restores the column types written by WriteSettings, so boolActive and
                // the debug flag come back as bool, which the settings window casts directly.
                l_DataSet.ReadXml(stringSettingsFile_in, XmlReadMode.ReadSchema);
            }
            else
            {
                DataTable l_DataTableDataSources = l_DataSet.Tables.Add(m_stringTableDataSources);
                // A property added to this class becomes a column here with no other change;
                // AddDataSource leaves such columns null, as it does the authentication and
                // additional values.
                foreach (PropertyInfo l_PropertyInfo in typeof(SettingsDataSource).GetProperties())
                {
                    l_DataTableDataSources.Columns.Add(l_PropertyInfo.Name, l_PropertyInfo.PropertyType);
                }

                AddDataSource(l_DataTableDataSources, RemovableMediaDataProviderSQLSCCM.m_DataSourceNameSQLSCCM, enumDataSourceType.SQL, null, null);
                AddDataSource(l_DataTableDataSources, RemovableMediaDataProviderSQLSCOM.m_DataSourceNameSQLSCOM, enumDataSourceType.SQL, null, null);
                AddDataSource(l_DataTableDataSources, RemovableMediaDataProviderSQLStandalone.m_DataSourceNameSQLStandalone, enumDataSourceType.SQL, null, null);
                // Only the event log entry starts with connection values: the local computer name
                // and a fixed second value.
                AddDataSource(l_DataTableDataSources, "EventLog", enumDataSourceType.EventLog, secRMMRemovableMediaDashboard.RemovableMediaDataProviderEventLog.m_stringLocalComputerName, "secRMM");
                AddDataSource(l_DataTableDataSources, "AzureLog", enumDataSourceType.AzureLog, null, null);
                AddDataSource(l_DataTableDataSources, "SCCM WQL", enumDataSourceType.WQL, null, null);

                DataTable l_DataTableSettings = l_DataSet.Tables.Add(m_stringTableSettings);
                // The settings table has exactly one row, which the settings window reads as
                // Rows[0].
                l_DataTableSettings.Columns.Add(m_stringColumnDebugFlag, typeof(bool));
                l_DataTableSettings.Rows.Add(false);
            }

            return l_DataSet;
        }

        public static void WriteSettings(DataSet DataSet_in, string stringSettingsFile_in)
        {
            // WriteSchema stores the column types with the data, which ReadSettings needs for
            // ReadSchema.
            DataSet_in.WriteXml(stringSettingsFile_in, XmlWriteMode.WriteSchema);
        }

        private static void AddDataSource(DataTable DataTable_in, string stringDataSourceName_in, enumDataSourceType enumDataSourceType_in, string stringConnectionValue1_in, string stringConnectionValue2_in)
        {
            DataRow l_DataRow = DataTable_in.NewRow();
            l_DataRow["DataSourceName"] = stringDataSourceName_in;
            // The enum name is stored as text, the form the provider loader switches on, e.g.
            // "SQL" or "WQL".
            l_DataRow["DataSourceType"] = enumDataSourceType_in.ToString();
            // Null becomes DBNull.Value, the DataTable form of a missing value.
            l_DataRow["ConnectionValue1"] = (object)stringConnectionValue1_in ?? DBNull.Value;
            l_DataRow["ConnectionValue2"] = (object)stringConnectionValue2_in ?? DBNull.Value;
            // Every generated row starts inactive and without debug tracing.
            l_DataRow["boolActive"] = false;
            l_DataRow["boolDebug"] = false;
            DataTable_in.Rows.Add(l_DataRow);
        }
        #endregion
    }
}
