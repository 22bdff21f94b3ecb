/*
 * Units of time from seconds to days, numbered 0 to 3, then None as 4.
 */
namespace RemovableMediaChartsUserControl
{
	public enum enumRefreshValueUnitOfMeasure
	{
		 Seconds,
		 Minutes,
		 Hours,
		 Days,
		None
	}
}
