/*
 * Gives an S-shaped arrow two handles that move only horizontally. The start handle sits at 87.5%
 * of the height, left of the left edge by the start displacement. The end handle sits at 25% of
 * the height, right of the right edge by the end displacement. The setters read only the internal
 * X of a drag.
 */
using Belrelio.Core;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

///<summary>
///Provides adorners to graphic element when it is in edit mode
///</summary>
///<seealso cref="ElementBase"/>
///<seealso cref="Adorner"/>
///<seealso cref="AdornersProvider{TElement}"/>
///<seealso cref="ArrowShapeSType"/>
[AdornersProvider(typeof(ArrowShapeSType))]
public class ArrowShapeSTypeAdornersProvider : AdornersProvider<ArrowShapeSType>
{
	///<inheritdoc/>
	public override void GetAdorners(ArrowShapeSType element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		// With a start displacement of 10, the handle is at internal X -10; dragging it to X -25
		// sets the displacement to 25.
		this.AddAdornerPoint(
			adorners,
			element,
			GetStartControlPoint,
			SetStartControlPoint,
			"Location,Size,Rotation,StartDisplacement");

		// With Size.X 200 and an end displacement of 15, the handle sits at X 215; dragging it to
		// 230 sets 30.
		this.AddAdornerPoint(
			adorners,
			element,
			GetEndControlPoint,
			SetEndControlPoint,
			"Location,Size,Rotation,EndDisplacement");
	}

	///<inheritdoc cref="ArrowShapeSType.AbsoluteStartDisplacement"/>
	public Vector2D GetStartControlPoint(ArrowShapeSType element)
		=> element.ToExternalCoords(element.Size.MultiplyComponents(0, 0.875) - new Vector2D(element.AbsoluteStartDisplacement, 0));
	/// <inheritdoc cref="ArrowShapeSType.AbsoluteStartDisplacement" />
	public void SetStartControlPoint(ArrowShapeSType element, Vector2D value) => element.AbsoluteStartDisplacement = -element.ToInternalCoords(value).X;

	///<inheritdoc cref="ArrowShapeSType.AbsoluteEndDisplacement"/>
	public Vector2D GetEndControlPoint(ArrowShapeSType element)
		=> element.ToExternalCoords(element.Size.MultiplyComponents(1, 0.25) + new Vector2D(element.AbsoluteEndDisplacement, 0));
	/// <inheritdoc cref="ArrowShapeSType.AbsoluteEndDisplacement" />
	public void SetEndControlPoint(ArrowShapeSType element, Vector2D value) => element.AbsoluteEndDisplacement = element.ToInternalCoords(value).X - element.Size.X;
}
