/*
 * Adds one handle at the end of the object's lifeline. Dragging it sets AbsoluteLineLength from
 * the handle's vertical position below the object box.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(UmlObjectLifeline))]
	public class UmlObjectLifelineAdornersProvider : AdornersProvider<UmlObjectLifeline>
	{
		public override void GetAdorners(UmlObjectLifeline element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetLineControlPoint, SetLineControlPoint, "Location,Size,Rotation,LineLength");
		}
		
		public Vector2D GetLineControlPoint(UmlObjectLifeline element)
		{
			return element.ToExternalCoords(element.LineEnd);
		}
		
		public void SetLineControlPoint(UmlObjectLifeline element, Vector2D value)
		{
			// Only internal Y counts: with height 40, dragging to internal y 240 gives length 200,
			// and horizontal movement is ignored.
			element.AbsoluteLineLength = element.ToInternalCoords(value).Y - element.Size.Y;
		}
	}
}
