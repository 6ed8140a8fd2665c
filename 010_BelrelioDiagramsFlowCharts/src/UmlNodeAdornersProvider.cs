/*
 * Adds a single control-point handle to a UmlNode. The point is stored relative to the node's
 * top-right corner (Size times (1,0)) in internal coordinates, and the getter and setter convert
 * it to and from external coordinates.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(UmlNode))]
	public class UmlNodeAdornersProvider : AdornersProvider<UmlNode>
	{
		public override void GetAdorners(UmlNode element, System.Collections.Generic.IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,ControlPoint");
		}
		
		public Vector2D GetControlPoint(UmlNode element)
		{
			// With size (80,60) and control point (10,-10), the internal point is (90,-10) before
			// conversion.
			return element.ToExternalCoords(element.Size.MultiplyComponents(1, 0) + element.AbsoluteControlPoint);
		}
		
		public void SetControlPoint(UmlNode element, Vector2D value)
		{
			// Reverses the getter by converting to internal coordinates and subtracting the
			// top-right corner offset.
			element.AbsoluteControlPoint = element.ToInternalCoords(value) - element.Size.MultiplyComponents(1, 0);
		}
	}
}
