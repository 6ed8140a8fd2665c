/*
 * Adds one drag handle to an ArrowShapeChevron after the base adorners. The getter places it on
 * the internal top edge at Size scaled by (RelativeChevronSize, 0). The setter stores the handle's
 * internal X as AbsoluteChevronSize.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(ArrowShapeChevron))]
	public class ArrowShapeChevronAdornersProvider : AdornersProvider<ArrowShapeChevron>
	{
		public override void GetAdorners(ArrowShapeChevron element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, "Location,Size,Rotation,ChevronSize");
		}

		public Vector2D GetControlPoint(ArrowShapeChevron element)
		{
			return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeChevronSize, 0));
		}

		public void SetControlPoint(ArrowShapeChevron element, Vector2D value)
		{
			// The dragged point's Y is discarded, so only horizontal movement inside the shape
			// changes the chevron.
			element.AbsoluteChevronSize = element.ToInternalCoords(value).X;
		}
	}
}
