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
///<seealso cref="ArrowShapeUType"/>
[AdornersProvider(typeof(ArrowShapeUType))]
public class ArrowShapeUTypeAdornersProvider : AdornersProvider<ArrowShapeUType>
{
	///<inheritdoc/>
	public override void GetAdorners(ArrowShapeUType element, IList<Adorner> adorners)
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

	///<inheritdoc cref="ArrowShapeUType.AbsoluteArrowCap"/>
	public Vector2D GetCapControlPoint(ArrowShapeUType element) => element.ToExternalCoords(element.AbsoluteArrowCap);

	///<inheritdoc cref="ArrowShapeUType.AbsoluteArrowCap"/>
	public void SetCapControlPoint(ArrowShapeUType element, Vector2D value) => element.AbsoluteArrowCap = element.ToInternalCoords(value);
}
