using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using draroTec;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// Settings of the dashboard: the chart layout (saved through RemovableMediaConfig) and the data
    /// sources (one active, stored beside the charts' configuration file). Inside the console the
    /// data source is the console's connection, so that tab is hidden.
    /// </summary>
    public partial class SettingsWindow : Window
    {
        #region Variables

        private readonly string m_stringSettingsFile;
        private readonly DataSet m_DataSetSettings;
        private readonly DataTable m_DataTableDataSources;
        private readonly bool m_boolDebugFlagBefore;

        /// <summary>
        /// Set when another data source was made active, or an edit that
        /// ConfigurationNavigationWindow found changed was saved.
        /// </summary>
        private bool m_boolConfigurationChanged = false;

        /// <summary>
        /// Global debug flag: traces every caller, not only the providers of a debugged data source.
        /// </summary>
        public bool m_boolDebugFlag;

        /// <summary>
        /// The active data source once the window was closed with OK.
        /// </summary>
        public SettingsDataSource m_SettingsDataSourceActiveAfter;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// boolIsSCCM_in: hosted in the console (no data source choice);
        /// boolShowDataSourceTab_in: open on the data sources tab, e.g. when no data source works.
        /// </summary>
        public SettingsWindow(bool boolIsSCCM_in, bool boolShowDataSourceTab_in)
        {
            InitializeComponent();

            m_stringSettingsFile = SettingsDataSource.GetSettingsFile();
            m_DataSetSettings = SettingsDataSource.ReadSettings(m_stringSettingsFile);
            m_DataTableDataSources = m_DataSetSettings.Tables[SettingsDataSource.m_stringTableDataSources];
            m_boolDebugFlag = (bool)m_DataSetSettings.Tables[SettingsDataSource.m_stringTableSettings].Rows[0][SettingsDataSource.m_stringColumnDebugFlag];
            m_boolDebugFlagBefore = m_boolDebugFlag;

            if (boolIsSCCM_in)
            {
                TabItemDataSources.Visibility = Visibility.Collapsed;
            }
            else if (boolShowDataSourceTab_in)
            {
                TabControlSettings.SelectedItem = TabItemDataSources;
            }
        }

        #endregion Constructor

        #region Public

        /// <summary>
        /// Returns null when no data source is active.
        /// </summary>
        public SettingsDataSource GetActiveDataSource()
        {
            DataRow l_DataRow = m_DataTableDataSources.Rows.Cast<DataRow>().FirstOrDefault(row => row["boolActive"] is bool && (bool)row["boolActive"]);

            return (l_DataRow != null) ? ConfigurationNavigationWindow.ToObject<SettingsDataSource>(l_DataRow) : null;
        }

        /// <summary>
        /// True when the active data source, a data source's values or the debug flag changed
        /// between the window's creation and its OK.
        /// </summary>
        public bool ShouldReloadDataSource()
        {
            return m_boolConfigurationChanged || (m_boolDebugFlag != m_boolDebugFlagBefore);
        }

        /// <summary>
        /// Stores the row and column of every chart of the dragged arrangement; charts not shown keep
        /// their place.
        /// </summary>
        public void SaveChartsFromDragAndDrop(Grid Grid_in, Control[,] ArrayControlReorder_in)
        {
            RemovableMediaViewModel.Instance.GetChartsConfigurationData();
            IEnumerable<ConfigurationData> l_Configuration = RemovableMediaViewModel.Instance.Configuration;

            if (l_Configuration != null)
            {
                for (int l_intRow = 0; l_intRow < Grid_in.RowDefinitions.Count; l_intRow++)
                {
                    for (int l_intColumn = 0; l_intColumn < Grid_in.ColumnDefinitions.Count; l_intColumn++)
                    {
                        Control l_Control = ArrayControlReorder_in[l_intRow, l_intColumn];
                        ConfigurationData l_ConfigurationData = (l_Control != null) ? l_Configuration.FirstOrDefault(chart => chart.ChartName == l_Control.Name) : null;
                        if (l_ConfigurationData != null)
                        {
                            l_ConfigurationData.intRow = l_intRow;
                            l_ConfigurationData.intColumn = l_intColumn;
                        }
                    }
                }

                SaveCharts(l_Configuration);
            }
        }

        #endregion Public

        #region Event Handlers

        private void SettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridComboBoxColumnChartType.ItemsSource = Enum.GetNames(typeof(enumChartType));
            DataGridComboBoxColumnDataAmountUnitOfMeasure.ItemsSource = Enum.GetNames(typeof(enumDataAmountUnitOfMeasure));
            DataGridComboBoxColumnRefreshUnitOfMeasure.ItemsSource = Enum.GetNames(typeof(enumRefreshValueUnitOfMeasure));

            RemovableMediaViewModel.Instance.GetChartsConfigurationData();
            DataGridCharts.ItemsSource = RemovableMediaViewModel.Instance.Configuration;

            DataGridDataSources.ItemsSource = m_DataTableDataSources.DefaultView;
            CheckBoxDebug.IsChecked = m_boolDebugFlag;
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            DataRowView l_DataRowView = DataGridDataSources.SelectedItem as DataRowView;
            if (l_DataRowView != null)
            {
                ConfigurationNavigationWindow l_ConfigurationNavigationWindow = new ConfigurationNavigationWindow(l_DataRowView["DataSourceType"] as string, l_DataRowView.Row);
                l_ConfigurationNavigationWindow.Owner = this;

                if (l_ConfigurationNavigationWindow.ShowDialog() == true && l_ConfigurationNavigationWindow.m_boolConfigurationChanged)
                {
                    m_boolConfigurationChanged = true;
                    // the page returns the password encrypted, as it is stored
                    foreach (PropertyInfo l_PropertyInfo in typeof(SettingsDataSource).GetProperties())
                    {
                        l_DataRowView.Row[l_PropertyInfo.Name] = l_PropertyInfo.GetValue(l_ConfigurationNavigationWindow.m_SettingsDataSourceModified) ?? DBNull.Value;
                    }
                }
            }
        }

        private void ButtonSetActive_Click(object sender, RoutedEventArgs e)
        {
            DataRowView l_DataRowView = DataGridDataSources.SelectedItem as DataRowView;
            if (l_DataRowView != null)
            {
                m_boolConfigurationChanged |= !Equals(l_DataRowView.Row["boolActive"], true);
                foreach (DataRow l_DataRow in m_DataTableDataSources.Rows)
                {
                    l_DataRow["boolActive"] = (l_DataRow == l_DataRowView.Row);
                }
            }
        }

        private void ButtonTest_Click(object sender, RoutedEventArgs e)
        {
            DataRowView l_DataRowView = DataGridDataSources.SelectedItem as DataRowView;
            if (l_DataRowView != null)
            {
                SettingsDataSource l_SettingsDataSource = ConfigurationNavigationWindow.ToObject<SettingsDataSource>(l_DataRowView.Row);
                RemovableMediaDataProviderInterface l_RemovableMediaDataProviderInterface = RemovableMediaDataProviderLoader.GetRemovableMediaDataProvider(this, l_SettingsDataSource);

                if (l_RemovableMediaDataProviderInterface != null)
                {
                    bool l_boolTest = l_RemovableMediaDataProviderInterface.Test();
                    MessageBox.Show(string.Format("Connection test of {0} {1}.", l_SettingsDataSource.DataSourceName, l_boolTest ? "succeeded" : "failed"),
                                    RemovableMediaViewModel.m_stringTitleBase, MessageBoxButton.OK, l_boolTest ? MessageBoxImage.Information : MessageBoxImage.Error);
                }
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DataGridCharts.CommitEdit(DataGridEditingUnit.Row, true);
            DataGridDataSources.CommitEdit(DataGridEditingUnit.Row, true);

            m_boolDebugFlag = (CheckBoxDebug.IsChecked == true);
            m_DataSetSettings.Tables[SettingsDataSource.m_stringTableSettings].Rows[0][SettingsDataSource.m_stringColumnDebugFlag] = m_boolDebugFlag;
            SettingsDataSource.WriteSettings(m_DataSetSettings, m_stringSettingsFile);

            if (RemovableMediaViewModel.Instance.Configuration != null)
            {
                SaveCharts(RemovableMediaViewModel.Instance.Configuration);
            }

            m_SettingsDataSourceActiveAfter = GetActiveDataSource();
            DialogResult = true;
        }

        #endregion Event Handlers

        #region Lowlevel

        /// <summary>
        /// Writes the charts in the form RemovableMediaViewModel.GetChartsConfigurationData reads.
        /// </summary>
        private void SaveCharts(IEnumerable<ConfigurationData> Configuration_in)
        {
            XElement l_XElementCharts = new XElement("Charts",
                Configuration_in.Select(chart => new XElement("Chart",
                    new XElement("boolDisplay", chart.boolDisplay),
                    new XElement("ChartName", chart.ChartName),
                    new XElement("ChartTitle", chart.ChartTitle),
                    new XElement("ChartSubtitle", chart.ChartSubtitle),
                    new XElement("intRow", chart.intRow),
                    new XElement("intColumn", chart.intColumn),
                    new XElement("ChartType", chart.ChartType),
                    new XElement("intDataAmountValue", chart.intDataAmountValue),
                    new XElement("DataAmountUnitOfMeasure", chart.DataAmountUnitOfMeasure),
                    new XElement("intRefreshValue", chart.intRefreshValue),
                    new XElement("RefreshValueUnitOfMeasure", chart.RefreshUnitOfMeasure))));

            // the file the charts were read from; Initialize drops any other copy
            if (RemovableMediaConfig.Instance.Initialize(RemovableMediaConfig.Instance.GetConfigurationFile()))
            {
                RemovableMediaConfig.Instance.SetConfigurationFileContents(new XDocument(l_XElementCharts).ToString());
            }
        }

        #endregion Lowlevel
    }
}
