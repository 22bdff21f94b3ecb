// Stand-in for MetroChart's ChartSeries and ResourceDictionaryCollection: one series of a chart
// (its caption, the items and which of their members give the category and the value), and a
// chart palette.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;

namespace De.TorstenMandelkow.MetroChart
{
    public class ChartSeries
    {
        public string Caption { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public IEnumerable ItemsSource { get; set; }
    }

    public class ResourceDictionaryCollection : ObservableCollection<ResourceDictionary>
    {
    }
}
