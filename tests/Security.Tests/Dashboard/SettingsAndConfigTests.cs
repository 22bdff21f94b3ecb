/*
 * Covers the chart configuration file shipped with the charts control and the data-source settings
 * file. The second test starts from a missing temporary file and checks the defaults. It then
 * changes the active source and the debug flag, writes, rereads and deletes the file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RemovableMediaChartsUserControl;
using Xunit;

namespace Security.Tests.Dashboard
{
    /// <summary>
    /// The charts' configuration file and the stored data sources, as the settings window reads and writes them.
    /// </summary>
    public class SettingsAndConfigTests
    {
        [Fact]
        public void ShippedConfigurationLaysTheSixChartsOutInTwoRowsOfThree()
        {
            string l_stringConfigurationFile = RemovableMediaConfig.Instance.GetConfigurationFile();
            XDocument l_XDocument = XDocument.Parse(RemovableMediaConfig.Instance.GetConfigurationFileContents());

            // Maps row and column to one cell number, row*3+column; for example, row 1 column 2
            // gives 5. Sorted cells equal to 0 through 5 mean six distinct numbers.
            var l_Cells = l_XDocument.Descendants("Chart").Select(chart => (int)chart.Element("intRow") * 3 + (int)chart.Element("intColumn")).OrderBy(cell => cell);

            Assert.True(File.Exists(l_stringConfigurationFile));
            Assert.Equal(Enumerable.Range(0, 6), l_Cells);
        }

        [Fact]
        public void DataSourcesWithoutAFileListEveryKindThenKeepTheActiveOneAndTheDebugFlag()
        {
            // A fresh GUID-prefixed name in the temp folder means no file exists yet, so
            // ReadSettings must build its defaults.
            string l_stringSettingsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + SettingsDataSource.m_stringSettingsFileName);
            try
            {
                DataSet l_DataSet = SettingsDataSource.ReadSettings(l_stringSettingsFile);
                DataTable l_DataTable = l_DataSet.Tables[SettingsDataSource.m_stringTableDataSources];

                // The defaults are six rows in this order: three SQL, then EventLog, AzureLog and
                // WQL.
                Assert.Equal(new[] { "SQL", "SQL", "SQL", "EventLog", "AzureLog", "WQL" }, l_DataTable.Rows.Cast<DataRow>().Select(row => (string)row["DataSourceType"]));
                Assert.Contains(l_DataTable.Rows.Cast<DataRow>(), row => (string)row["DataSourceName"] == "secRMMCentral DB");
                Assert.DoesNotContain(l_DataTable.Rows.Cast<DataRow>(), row => (bool)row["boolActive"]);

                // Index 3 is the EventLog row, given that order.
                l_DataTable.Rows[3]["boolActive"] = true;
                l_DataSet.Tables[SettingsDataSource.m_stringTableSettings].Rows[0][SettingsDataSource.m_stringColumnDebugFlag] = true;
                SettingsDataSource.WriteSettings(l_DataSet, l_stringSettingsFile);

                DataSet l_DataSetRead = SettingsDataSource.ReadSettings(l_stringSettingsFile);
                DataRow l_DataRowActive = l_DataSetRead.Tables[SettingsDataSource.m_stringTableDataSources].Rows.Cast<DataRow>().Single(row => (bool)row["boolActive"]);

                Assert.Equal("EventLog", l_DataRowActive["DataSourceName"]);
                // Untouched defaults survive the write and reread too: the connection value stays,
                // and the empty authentication value comes back as DBNull, not null.
                Assert.Equal("secRMM", l_DataRowActive["ConnectionValue2"]);
                Assert.Equal(DBNull.Value, l_DataRowActive["AuthenticationValue2"]);
                Assert.Equal(true, l_DataSetRead.Tables[SettingsDataSource.m_stringTableSettings].Rows[0][SettingsDataSource.m_stringColumnDebugFlag]);
            }
            finally
            {
                File.Delete(l_stringSettingsFile);
            }
        }
    }
}
