/*
 * Builds a divided event of the given size from two parts with portions 1 and 3. Both parts share
 * one style, and the layout runs after both are added.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	using StyleSample;
	using Belrelio.Serialization;

	[StoredClass("Sdl.DividedEvent")]
	public class SdlDividedEvent : RectangleCompositeBlock
	{
		public static SdlDividedEvent BuildSdlDividedEvent(Vector2D size, string styleName)
		{
			var @event = new SdlDividedEvent() { Size = size };
			@event.Elements.Add(new SdlDividedEventPart
			{
				Portion = 1,
				StyleName = styleName
			});
			@event.Elements.Add(new SdlDividedEventPart
			{
				Portion = 3,
				StyleName = styleName
			});
			@event.OnLayout();
			return @event;
		}
	}
}
