/*
 * Adds one handle to a Hexagon on its internal top edge, at RelativeDisplacement of its width.
 * Dragging stores the internal X as a fraction of that width.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(Hexagon))]
	public class HexagonAdornersProvider : AdornersProvider<Hexagon>
	{
		public override void GetAdorners(Hexagon element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation");
		}

		public Vector2D GetControlPoint(Hexagon element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacement, 0));
		}

		public void SetControlPoint(Hexagon element, Vector2D value)
		{
			Vector2D size = element.Size;
			// Widths under 1e-9, including zero and negative widths, leave the displacement
			// unchanged rather than dividing by them.
			if (size.X < 0.000000001)
			{
				return;
			}
			element.RelativeDisplacement = element.ToInternalCoords(value).X / element.Size.X; 
		}
	}
}
