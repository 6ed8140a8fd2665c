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
///<seealso cref="Cone"/>
[AdornersProvider(typeof(Cone))]
public class ConeAdornersProvider : AdornersProvider<Cone>
{
	///<inheritdoc/>
	public override void GetAdorners(Cone element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetControlPoint,
			SetControlPoint,
			"Location,Size,Rotation,RadiusY");
	}

	///<inheritdoc cref="Cone.AbsoluteRadiusY"/>
	public Vector2D GetControlPoint(Cone element) => element.ToExternalCoords(new Vector2D(element.Size.X / 2.0, element.Size.Y - element.AbsoluteRadiusY * 2.0));
	///<inheritdoc cref="Cone.AbsoluteRadiusY"/>
	public void SetControlPoint(Cone element, Vector2D value)
	{
		var v = element.ToInternalCoords(value);
		// The inverse of the getter: half the distance from the bottom edge.
		element.AbsoluteRadiusY = (element.Size.Y - v.Y) / 2.0;
	}
}
