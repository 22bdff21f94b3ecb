using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using De.TorstenMandelkow.MetroChart;

namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// Callback signature for a settings page function returning its SettingsDataSource result.
    /// </summary>
    public delegate void PageFunctionReturnDelegate(object sender, ReturnEventArgs<SettingsDataSource> e);

    /*
     * This is an interface definition which needs to be implemented by any data provider.
     * Contract every data source satisfies so charts can fetch, count calls and test a connection
     * without knowing the source kind.
     */
    public interface RemovableMediaDataProviderInterface
    {
        #region Properties
        string m_stringRemovableMediaDataProviderName { get; }
        /// <summary>
        /// Events are keyed by DateTime, so two events with the same timestamp cannot both be
        /// stored.
        /// </summary>
        Dictionary<DateTime, secRMMParsing.secRMMEventBaseClass> DictionaryOfSecRMMEvents { get; }
        #endregion

        #region Methods
        /// <summary>
        /// The count argument lets a provider tell the first fetch from later ones for the same
        /// chart.
        /// </summary>
        void GetSecRMMData(string stringChartName_in, ulong ulongCalledGetSecRMMDataCount_in);
        /// <summary>
        /// Removes events relative to the given time; ClearData empties the dictionary.
        /// </summary>
        void TrimData(DateTime DateTimeTrimFrom_in);
        void ClearData();

        bool Test();

        bool CMTrace(string Message_in, int intLevel_in);
        #endregion
    }
}
