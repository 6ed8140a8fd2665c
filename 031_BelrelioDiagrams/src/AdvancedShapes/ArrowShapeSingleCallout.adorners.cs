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
///<seealso cref="ArrowShapeSingleCallout"/>
[AdornersProvider(typeof(ArrowShapeSingleCallout))]
public class ArrowShapeSingleCalloutAdornersProvider : AdornersProvider<ArrowShapeSingleCallout>
{
	///<inheritdoc/>
	public override void GetAdorners(ArrowShapeSingleCallout element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		// All three handles share one refresh list because each derives from the rectangle size.
		this.AddAdornerPoint(
			adorners,
			element,
			GetRectangleControlPoint,
			SetRectangleControlPoint,
			"Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");

		this.AddAdornerPoint(
			adorners,
			element,
			GetWidthControlPoint,
			SetWidthControlPoint,
			"Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");

		this.AddAdornerPoint(
			adorners,
			element,
			GetCapControlPoint,
			SetCapControlPoint,
			"Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");
	}

	///<inheritdoc cref="ArrowShapeSingleCallout.RelativeRectangleSize"/>
	public Vector2D GetRectangleControlPoint(ArrowShapeSingleCallout element)
	{
		// The rectangle handle sits on the top edge where the rectangle begins; size 200 and ratio
		// 0.25 give X 150.
		return element.ToExternalCoords(element.Size.MultiplyComponents(1.0 - element.RelativeRectangleSize, 0));
	}
	/// <inheritdoc cref="ArrowShapeSingleCallout.RelativeRectangleSize" />
	public void SetRectangleControlPoint(ArrowShapeSingleCallout element, Vector2D value)
	{
		// The rectangle width is measured from the right edge to the dragged X.
		element.AbsoluteRectangleSize = element.Size.X - element.ToInternalCoords(value).X;
	}

	///<inheritdoc cref="ArrowShapeSingleCallout.RelativeArrowWidth"/>
	public Vector2D GetWidthControlPoint(ArrowShapeSingleCallout element)
	{
		// This handle shares the rectangle handle's X and sits lower by the arrow width ratio.
		return element.ToExternalCoords(element.Size.MultiplyComponents(1.0 - element.RelativeRectangleSize, element.RelativeArrowWidth));
	}
	/// <inheritdoc cref="ArrowShapeSingleCallout.RelativeArrowWidth" />
	public void SetWidthControlPoint(ArrowShapeSingleCallout element, Vector2D value)
	{
		// The width is the inset of the internal Y from the nearer horizontal edge, so drags above
		// or below the mid line give the same value.
		element.AbsoluteArrowWidth = element.Size.Y / 2.0 - Math.Abs(element.ToInternalCoords(value).Y - element.Size.Y / 2.0);
	}

	///<inheritdoc cref="ArrowShapeSingleCallout.AbsoluteArrowCap"/>
	public Vector2D GetCapControlPoint(ArrowShapeSingleCallout element) => element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeArrowCap.X, 0.5 + element.RelativeArrowCap.Y));

	///<inheritdoc cref="ArrowShapeSingleCallout.AbsoluteArrowCap"/>
	public void SetCapControlPoint(ArrowShapeSingleCallout element, Vector2D value)
		=> element.AbsoluteArrowCap = (element.ToInternalCoords(value) - new Vector2D(0, element.Size.Y / 2.0)).Abs();
}
