/*
 * Units of time from seconds to months, numbered 0 to 5 by default.
 */
namespace RemovableMediaChartsUserControl
{
	public enum enumDataAmountUnitOfMeasure
	{
		 Seconds,
		 Minutes,
		 Hours,
		 Days, 
		 Weeks,
		 Months
	}
}
