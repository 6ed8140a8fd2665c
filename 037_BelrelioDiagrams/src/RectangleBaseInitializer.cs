/*
 * Initializes rectangle shapes: the style is "Normal", bounds come from the drag rectangle, and a
 * drop sets the location and enlarges the size.
 */
using Belrelio.Dispatch;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	/// <summary>
	/// Provides initializing of rectangle shapes
	/// </summary>
	[Initializer( typeof( RectangleBase ) )]
	public class RectangleBaseInitializer : Initializer<RectangleBase>
		{
		public override void InitProperties( RectangleBase element )
			{
			element.StyleName = "Normal";
			}

		public override void InitPosition( RectangleBase element, Vector2D startPoint, Vector2D endPoint )
			{
			var rect = new Rectangle2D( startPoint, endPoint - startPoint ).GetPositiveRectangle();
			element.Location = rect.Location;
			element.Size = rect.Size;
			}

		public override void Drop( RectangleBase element, Vector2D point )
			{
			element.Location = point;
			// The current size is scaled, so a 32x32 toolbox item dropped here becomes 80x80.
			element.Size *= 2.5;
			}
		}
}
