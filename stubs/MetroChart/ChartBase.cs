// Stand-in for the MetroChart chart controls (ChartBase and the pie, clustered column and clustered
// bar charts) that the dashboard draws its charts with: a plain renderer (Themes/Generic.xaml) with
// only the properties and members the dashboard uses.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace De.TorstenMandelkow.MetroChart
{
    /// <summary>
    /// Hands a chart drop, with the reordered charts, to the grid that holds the charts.
    /// </summary>
    public delegate void OnDropForGridDelegate(DragEventArgs e, Control[,] ArrayControlReorder_in);

    /// <summary>
    /// Hands a click on a chart's details button to the dashboard: start when the button is off.
    /// </summary>
    public delegate void OnDetailsForChartDelegate(string stringChartName_in, bool boolStartOrStopDetails_in, Button Button_in);

    public class ChartBase : Control
    {
        public static readonly DependencyProperty ChartTitleProperty = DependencyProperty.Register("ChartTitle", typeof(string), typeof(ChartBase));
        public static readonly DependencyProperty ChartSubTitleProperty = DependencyProperty.Register("ChartSubTitle", typeof(string), typeof(ChartBase));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(ChartBase));
        public static readonly DependencyProperty SeriesSourceProperty = DependencyProperty.Register("SeriesSource", typeof(IEnumerable), typeof(ChartBase));
        public static readonly DependencyProperty ChartProgressBarValueForRefreshXProperty = DependencyProperty.Register("ChartProgressBarValueForRefreshX", typeof(double), typeof(ChartBase));
        public static readonly DependencyProperty ChartRefreshMessageProperty = DependencyProperty.Register("ChartRefreshMessage", typeof(string), typeof(ChartBase));

        public OnDropForGridDelegate m_OnDropForGridDelegate;
        public OnDetailsForChartDelegate m_OnDetailsForChartDelegate;

        private readonly ObservableCollection<ChartSeries> m_ObservableCollectionSeries = new ObservableCollection<ChartSeries>();

        public ChartBase()
        {
            // The pie, column and bar charts all use the one template of Themes/Generic.xaml.
            DefaultStyleKey = typeof(ChartBase);
        }

        public string ChartTitle { get { return (string)GetValue(ChartTitleProperty); } set { SetValue(ChartTitleProperty, value); } }
        public string ChartSubTitle { get { return (string)GetValue(ChartSubTitleProperty); } set { SetValue(ChartSubTitleProperty, value); } }
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public IEnumerable SeriesSource { get { return (IEnumerable)GetValue(SeriesSourceProperty); } set { SetValue(SeriesSourceProperty, value); } }
        public Visibility ChartProgressBarShow { get; set; }
        public ResourceDictionaryCollection Palette { get; set; }
        public DataTemplate SeriesTemplate { get; set; }
        public ObservableCollection<ChartSeries> Series { get { return m_ObservableCollectionSeries; } }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Button ButtonDetails_intm = GetTemplateChild("ChartButtonDetails") as Button;
            if (ButtonDetails_intm != null)
            {
                ButtonDetails_intm.Background = Themes.Generic.m_SolidColorBrush_ButtonIs_Off;
                ButtonDetails_intm.Click += (sender, e) =>
                {
                    if (m_OnDetailsForChartDelegate != null)
                    {
                        m_OnDetailsForChartDelegate(Name, ButtonDetails_intm.Background != Themes.Generic.m_SolidColorBrush_ButtonIs_On, ButtonDetails_intm);
                    }
                };
            }
        }

        /// <summary>
        /// Dragging a chart carries its grid cell and itself, which the grid's drop handler reads.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && System.Windows.Input.Mouse.Captured == null)
            {
                DataObject DataObject_intm = new DataObject();
                DataObject_intm.SetData("GridRowFrom", Grid.GetRow(this));
                DataObject_intm.SetData("GridColumnFrom", Grid.GetColumn(this));
                DataObject_intm.SetData("Object", this);
                DragDrop.DoDragDrop(this, DataObject_intm, DragDropEffects.Move);
            }
        }
    }

    public class PieChart : ChartBase
    {
    }

    public class ClusteredColumnChart : ChartBase
    {
    }

    public class ClusteredBarChart : ChartBase
    {
    }
}
