/*
 * Turns an arc's start and end angles into two draggable handles and back. Each getter places a
 * point at the stored angle on the ellipse inscribed in the element's size, in internal
 * coordinates, and converts it to external ones. Each setter reverses the path, turning a dragged
 * point into an angle. Each handle is registered with its getter, its setter and a comma-separated
 * list of property names.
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
///<seealso cref="ArcBase"/>
[AdornersProvider(typeof(ArcBase))]
public class ArcBaseAdornersProvider : AdornersProvider<ArcBase>
{
	///<inheritdoc/>
	public override void GetAdorners(ArcBase element, IList<Adorner> adorners)
	{
		// Base adorners are added before the two angle handles.
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetStartControlPoint,
			SetStartControlPoint,
			"Location,Size,Rotation,StartAngle");

		this.AddAdornerPoint(
			adorners,
			element,
			GetEndControlPoint,
			SetEndControlPoint,
			"Location,Size,Rotation,EndAngle");
	}

	///<inheritdoc cref="ArcBase.StartPoint"/>
	public Vector2D GetStartControlPoint(ArcBase element)
	{
		var radian = GeometryUtilities.ConvertToRadians(element.StartAngle);
		// With Size (100,50) and angle 0 the point is (50,25) + (100,0)/2 = (100,25), the middle
		// of the right edge; at 90 degrees it is (50,50).
		var result = element.Size / 2.0 + new Vector2D(element.Size.X * System.Math.Cos(radian), element.Size.Y * System.Math.Sin(radian)) / 2.0;
		return element.ToExternalCoords(result);
	}
	///<inheritdoc cref="ArcBase.StartPoint"/>
	public void SetStartControlPoint(ArcBase element, Vector2D value)
	{
		var v = element.ToInternalCoords(value) - element.Size / 2.0;

		// Scaling Y by Size.X and X by Size.Y gives the parametric ellipse angle that the getter
		// uses, not the plain screen angle. With Size (100,50) and v (50,25), atan2(2500,2500)
		// gives 45 degrees.
		var radian = System.Math.Atan2(v.Y * element.Size.X, v.X * element.Size.Y);
		element.StartAngle = GeometryUtilities.ConvertToDegrees(radian);
	}

	///<inheritdoc cref="ArcBase.EndPoint"/>
	public Vector2D GetEndControlPoint(ArcBase element)
	{
		var radian = GeometryUtilities.ConvertToRadians(element.EndAngle);
		var result = element.Size / 2.0 + new Vector2D(element.Size.X * System.Math.Cos(radian), element.Size.Y * System.Math.Sin(radian)) / 2.0;
		return element.ToExternalCoords(result);
	}
	///<inheritdoc cref="ArcBase.EndPoint"/>
	public void SetEndControlPoint(ArcBase element, Vector2D value)
	{
		var v = element.ToInternalCoords(value) - element.Size / 2.0;

		var radian = System.Math.Atan2(v.Y * element.Size.X, v.X * element.Size.Y);
		element.EndAngle = GeometryUtilities.ConvertToDegrees(radian);
	}
}
