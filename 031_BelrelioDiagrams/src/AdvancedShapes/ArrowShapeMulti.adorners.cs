/*
 * Places two handles on a multi-headed arrow in internal coordinates. The rays handle sits at half
 * the space left after subtracting the rays vector from the size. The head handle's X is measured
 * back from that point, so its position and the head vector computed from a drag both depend on
 * the current rays vector.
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
///<seealso cref="ArrowShapeMulti"/>
[AdornersProvider(typeof(ArrowShapeMulti))]
public class ArrowShapeMultiAdornersProvider : AdornersProvider<ArrowShapeMulti>
{
	///<inheritdoc/>
	public override void GetAdorners(ArrowShapeMulti element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetHeadControlPoint,
			SetHeadControlPoint,
			"Location,Size,Rotation,RaysVector,HeadVector");

		this.AddAdornerPoint(
			adorners,
			element,
			GetRaysControlPoint,
			SetRaysControlPoint,
			"Location,Size,Rotation,RaysVector,HeadVector");
	}

	///<inheritdoc cref="ArrowShapeMulti.AbsoluteHeadVector"/>
	public Vector2D GetHeadControlPoint(ArrowShapeMulti element)
	{
		// With Size (100,80), rays (40,20) and head (10,5), the handle X is (100-40)/2 - 10 = 20
		// and its Y is 5.
		return element.ToExternalCoords(new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2.0 - element.AbsoluteHeadVector.X, element.AbsoluteHeadVector.Y));
	}

	///<inheritdoc cref="ArrowShapeMulti.AbsoluteHeadVector"/>
	public void SetHeadControlPoint(ArrowShapeMulti element, Vector2D value)
	{
		// The drag is clamped to the rectangle from the origin to the rays handle's position. With
		// the sizes above, that is (0,0) to (30,30).
		var v = (new Rectangle2D(Vector2D.Empty, new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2.0, (element.Size.Y - element.AbsoluteRaysVector.Y) / 2.0))).Clamp(element.ToInternalCoords(value));
		// X is measured back from the rays handle's X. With that edge at 30, a clamped point at X
		// 20 gives a head X of 10.
		element.AbsoluteHeadVector = new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2.0, 0) - v;
	}

	///<inheritdoc cref="ArrowShapeMulti.AbsoluteRaysVector"/>
	public Vector2D GetRaysControlPoint(ArrowShapeMulti element)
	{
		return element.ToExternalCoords(new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2.0, (element.Size.Y - element.AbsoluteRaysVector.Y) / 2.0));
	}

	///<inheritdoc cref="ArrowShapeMulti.AbsoluteRaysVector"/>
	public void SetRaysControlPoint(ArrowShapeMulti element, Vector2D value)
	{
		var v = element.ToInternalCoords(value);

		// The distance from the centre is doubled and taken as absolute, so dragging on either
		// side of the centre gives the same rays. With Size (100,80), a drag to (30,30) gives
		// (40,20), which the getter maps back to (30,30).
		element.AbsoluteRaysVector = new Vector2D(System.Math.Abs(v.X - element.Size.X / 2.0), System.Math.Abs(v.Y - element.Size.Y / 2.0)) * 2.0;
	}
}
