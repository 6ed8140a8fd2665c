/*
 * Gives a document shape one corner handle. It sits left of the right edge by the absolute X
 * displacement and below the top edge by the absolute Y displacement. Dragging it stores the
 * corner as fractions of the element's shorter side, clamped to 0..1.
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
///<seealso cref="DocumentShape"/>
[AdornersProvider(typeof(DocumentShape))]
public class DocumentShapeAdornersProvider : AdornersProvider<DocumentShape>
{
	///<inheritdoc/>
	public override void GetAdorners(DocumentShape element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetControlPoint,
			SetControlPoint,
			"Location,Size,Rotation,CornerX,CornerY");
	}

	///<inheritdoc cref="DocumentShape.CornerX"/>
	public Vector2D GetControlPoint(DocumentShape element)
	{
		return element.ToExternalCoords(new Vector2D(element.Size.X - element.AbsoluteDisplacementX, element.AbsoluteDisplacementY));
	}
	///<inheritdoc cref="DocumentShape.CornerX"/>
	public void SetControlPoint(DocumentShape element, Vector2D value)
	{
		var v = element.ToInternalCoords(value);
		// Both fractions use the shorter side, so the X and Y corner sizes share one scale.
		var size = System.Math.Min(element.Size.X, element.Size.Y);

		// The absolute value makes drags past the right edge or above the top give positive sizes
		// too.
		var cornerX = System.Math.Abs(v.X - element.Size.X);
		var cornerY = System.Math.Abs(v.Y);

		// With Size (200,100), a drag to (170,20) gives size 100, CornerX 0.3 and CornerY 0.2.
		element.CornerX = MathUtilities.Clamp(cornerX / size, 0, 1);
		element.CornerY = MathUtilities.Clamp(cornerY / size, 0, 1);
	}
}
