/*
 * Adds one handle that resizes a swimlane's header. The handle sits midway along the boundary
 * between the header and the body. Dragging it sets AbsoluteHeaderSize from the component of the
 * dragged point that runs across the header.
 */
using Belrelio.Diagrams.FlowCharts; using Belrelio;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(Swimlane))]
	public class SwimlaneAdornersProvider : AdornersProvider<Swimlane>
	{
		public override void GetAdorners(Swimlane element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			
			adorners.Add(new Drawing.PointAdorner(Container, element,
										   () => GetHeaderControlPoint(element),
										   (value) => SetHeaderControlPoint(element, value),
										   "Location,Size,Rotation,Orientation,HeaderSize", true, PointAdornerStyle.Delta, InvalidateMode.None
			));
		}
		
			
		public Vector2D GetHeaderControlPoint(Swimlane element)
		{
			// Horizontal lanes measure the header down from the top, and vertical lanes measure it
			// in from the left.
			return element.Orientation == SwimlaneOrientation.Horizontal ?
				element.ToExternalCoords(new Vector2D(element.Size.X / 2, element.AbsoluteHeaderSize)) :
				element.ToExternalCoords(new Vector2D(element.AbsoluteHeaderSize, element.Size.Y / 2));
		}
		public void SetHeaderControlPoint(Swimlane element, Vector2D value)
		{
			var internalCoords = element.ToInternalCoords(value);
			// For a horizontal lane, dropping the handle at internal y = 45 sets a 45-unit header;
			// the x component is ignored.
			element.AbsoluteHeaderSize = element.Orientation == SwimlaneOrientation.Horizontal ? internalCoords.Y : internalCoords.X;
		}
	}
}
