/*
 * Adds one handle to a Heart at the horizontal middle, RelativeTopIndent of the height down from
 * the internal top. Dragging stores the internal Y as a fraction of the height.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(Heart))]
	public class HeartAdornersProvider : AdornersProvider<Heart>
	{
		public override void GetAdorners(Heart element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,TopIndent");
		}

		public Vector2D GetControlPoint(Heart element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X / 2, element.RelativeTopIndent * element.Size.Y));
		}

		public void SetControlPoint(Heart element, Vector2D value)
		{
			// Only vertical movement counts. With Size.Y 80, a drag to internal Y 20 sets
			// RelativeTopIndent to 0.25.
			element.RelativeTopIndent = element.ToInternalCoords(value).Y / element.Size.Y;
		}
	}
}
