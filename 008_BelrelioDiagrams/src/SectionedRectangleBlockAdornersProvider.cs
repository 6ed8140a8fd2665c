/*
 * Adds a corner-radius handle to sectioned rectangle blocks. The handle is converted between
 * internal and external coordinates the same way as for plain rectangle blocks.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(SectionedRectangleBlock))]
public class SectionedRectangleBlockAdornersProvider : AdornersProvider<SectionedRectangleBlock>
{
	public override void GetAdorners(SectionedRectangleBlock element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);
		AdornersProviderExtensions.AddAdornerPoint(this, adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,CornerRadius");
	}

	public Vector2D GetRadiusControlPoint(SectionedRectangleBlock element)
	{
		return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
	}

	public void SetRadiusControlPoint(SectionedRectangleBlock element, Vector2D value)
	{
		// Only the internal X coordinate is kept: a drag ending at internal point (12, 3) sets the
		// radius to 12.
		element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
	}
}
