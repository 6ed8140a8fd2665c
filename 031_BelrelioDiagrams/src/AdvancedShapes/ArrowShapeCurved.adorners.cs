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
///<seealso cref="ArrowShapeCurved"/>
[AdornersProvider(typeof(ArrowShapeCurved))]
public class ArrowShapeCurvedAdornersProvider : AdornersProvider<ArrowShapeCurved>
{
	///<inheritdoc/>
	public override void GetAdorners(ArrowShapeCurved element, IList<Adorner> adorners)
	{
		// The base adorners come first, so the shape's own handles follow them in the list.
		base.GetAdorners(element, adorners);

		// The property list names what refreshes this handle; the handle moves with CurvedKind,
		// cap height and width, so they must stay listed.
		this.AddAdornerPoint(
			adorners,
			element,
			GetControlPoint,
			SetControlPoint,
			"Location,Size,Rotation,CurvedKind,ArrowCapHeight,ArrowWidth");
	}

	///<inheritdoc cref="ArrowShapeCurved.ActualControlPoint"/>
	public Vector2D GetControlPoint(ArrowShapeCurved element) => element.ToExternalCoords(element.ActualControlPoint);

	///<inheritdoc cref="ArrowShapeCurved.ActualControlPoint"/>
	public void SetControlPoint(ArrowShapeCurved element, Vector2D value)
	{
		// The dragged point arrives in outer coordinates and is stored in the shape's own frame.
		element.ActualControlPoint = element.ToInternalCoords(value);
	}
}
