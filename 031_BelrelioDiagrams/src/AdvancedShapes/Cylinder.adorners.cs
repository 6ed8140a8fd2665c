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
///<seealso cref="Cylinder"/>
[AdornersProvider(typeof(Cylinder))]
public class CylinderAdornersProvider : AdornersProvider<Cylinder>
{
	///<inheritdoc/>
	public override void GetAdorners(Cylinder element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetControlPoint,
			SetControlPoint,
			"Location,Size,Rotation,RadiusY");
	}

	///<inheritdoc cref="Cylinder.AbsoluteRadiusY"/>
	public Vector2D GetControlPoint(Cylinder element) => element.ToExternalCoords(new Vector2D(element.Size.X / 2.0, element.AbsoluteRadiusY * 2.0));
	///<inheritdoc cref="Cylinder.AbsoluteRadiusY"/>
	public void SetControlPoint(Cylinder element, Vector2D value)
	{
		var v = element.ToInternalCoords(value);
		// Half the dragged Y gives the radius, the inverse of the getter.
		element.AbsoluteRadiusY = v.Y / 2.0;
	}
}
