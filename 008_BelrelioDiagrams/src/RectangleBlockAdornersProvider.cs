/*
 * Adds a draggable corner-radius handle to rectangle blocks, after the base adorners. The getter
 * places the handle at (AbsoluteCornerRadius, height) in internal coordinates and converts it to
 * external ones. The setter converts back and keeps only X, so vertical dragging does not change
 * the radius.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(RectangleBlock))]
public class RectangleBlockAdornersProvider : AdornersProvider<RectangleBlock>
{
	public override void GetAdorners(RectangleBlock element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);
		AdornersProviderExtensions.AddAdornerPoint(this, adorners, element, GetRadiusControlPoint, SetRadiusControlPoint, "Location,Size,Rotation,CornerRadius");
	}

	public Vector2D GetRadiusControlPoint(RectangleBlock element)
	{
		return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
	}

	public void SetRadiusControlPoint(RectangleBlock element, Vector2D value)
	{
		element.AbsoluteCornerRadius = element.ToInternalCoords(value).X;
	}
}
