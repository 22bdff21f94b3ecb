/*
 * Names three chart kinds: a pie chart and clustered column or bar charts.
 */
namespace RemovableMediaChartsUserControl
{
public enum enumChartType { PieChart, ClusteredColumnChart, ClusteredBarChart
}
}
