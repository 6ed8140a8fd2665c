/*
 * Gives a fat arrow two handles. One sits at the absolute control point and moves it directly. The
 * other sits at the same X, with Y scaled by the relative arrow cap size, so dragging it changes
 * only that ratio.
 */
using Belrelio.Core;
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes;

///<summary>
///Provides adorners to graphic element when it is in edit mode
///</summary>
///<seealso cref="ElementBase"/>
///<seealso cref="Adorner"/>
///<seealso cref="AdornersProvider{TElement}"/>
///<seealso cref="ArrowShapeFat"/>
[AdornersProvider(typeof(ArrowShapeFat))]
public class ArrowShapeFatAdornersProvider : AdornersProvider<ArrowShapeFat>
{
	///<inheritdoc/>
	public override void GetAdorners(ArrowShapeFat element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetControlPoint,
			SetControlPoint,
			"Location,Size,Rotation,ArrowCapSize,ControlPoint");

		this.AddAdornerPoint(
			adorners,
			element,
			GetArrowCapControlPoint,
			SetArrowCapControlPoint,
			"Location,Size,Rotation,ArrowCapSize,ControlPoint");
	}

	///<inheritdoc cref="ArrowShapeFat.RelativeArrowCapSize"/>
	public Vector2D GetArrowCapControlPoint(ArrowShapeFat element)
	{
		// With control point (60,20) and relative cap size 2, the handle sits at internal (60,40).
		return element.ToExternalCoords(new Vector2D(element.AbsoluteControlPoint.X, element.AbsoluteControlPoint.Y * element.RelativeArrowCapSize));
	}
	/// <inheritdoc cref="ArrowShapeFat.RelativeArrowCapSize" />
	public void SetArrowCapControlPoint(ArrowShapeFat element, Vector2D value)
	{
		// The next step divides by the control point's Y, so a Y near zero returns early and the
		// ratio keeps its old value.
		if (System.Math.Abs(element.AbsoluteControlPoint.Y) < 1e-09)
			return;

		// Only the dragged Y is used; X is ignored. For example, Y 30 over a control Y of 20 gives
		// 1.5.
		element.RelativeArrowCapSize = element.ToInternalCoords(value).Y / element.AbsoluteControlPoint.Y;
	}

	///<inheritdoc cref="ArrowShapeFat.AbsoluteControlPoint"/>
	public Vector2D GetControlPoint(ArrowShapeFat element) => element.ToExternalCoords(element.AbsoluteControlPoint);

	///<inheritdoc cref="ArrowShapeFat.AbsoluteControlPoint"/>
	public void SetControlPoint(ArrowShapeFat element, Vector2D value)
	{
		// The dragged point is stored as given, without any clamping here.
		element.AbsoluteControlPoint = element.ToInternalCoords(value);
	}
}
