/*
 * Scroll bar state: enabled flag, viewport, maximum, change steps, and a settable current value.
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
