/*
 * Scroll bar state; Value is the only member callers can set.
 */
namespace Belrelio.Drawing
{
	public interface IScrollBarModel
	{
		bool IsEnabled { get; }
		double ViewPort { get; }
		double Maximum { get; }
		double LargeChange { get; }
		double SmallChange { get; }
		double Value { get; set; }
	}
}
