/*
 * Kinds of data source, each given a fixed number from 0 to 3.
 */
namespace RemovableMediaChartsUserControl
{
public enum enumDataSourceType
{
    SQL = 0
  , EventLog = 1
  , AzureLog = 2
  , WQL = 3
}
}
