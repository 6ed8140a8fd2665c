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
///<seealso cref="ArrowShapeShortArc"/>
[AdornersProvider(typeof(ArrowShapeShortArc))]
public class ArrowShapeShortArcAdornersProvider : AdornersProvider<ArrowShapeShortArc>
{
	///<inheritdoc/>
	public override void GetAdorners(ArrowShapeShortArc element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		// The handle refreshes when the frame or ArrowCap changes.
		this.AddAdornerPoint(
			adorners,
			element,
			GetCapControlPoint,
			SetCapControlPoint,
			"Location,Size,Rotation,ArrowCap");
	}

	///<inheritdoc cref="ArrowShapeShortArc.AbsoluteArrowCap"/>
	public Vector2D GetCapControlPoint(ArrowShapeShortArc element) => element.ToExternalCoords(element.AbsoluteArrowCap);

	///<inheritdoc cref="ArrowShapeShortArc.AbsoluteArrowCap"/>
	public void SetCapControlPoint(ArrowShapeShortArc element, Vector2D value) => element.AbsoluteArrowCap = element.ToInternalCoords(value);
}
