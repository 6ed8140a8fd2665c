/*
 * Places two handles on a pseudo-3D cross. The rays vector is stored relative to the size, and the
 * depth vector as an absolute offset. The rays handle is measured up from the bottom-left of the
 * internal frame. Both the depth handle's position and the depth computed from a drag read the
 * current rays vector, so changing the rays moves the depth handle.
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
///<seealso cref="CrossPseudo3DElement"/>
[AdornersProvider(typeof(CrossPseudo3DElement))]
public class CrossPseudo3DElementAdornersProvider : AdornersProvider<CrossPseudo3DElement>
{
	///<inheritdoc/>
	public override void GetAdorners(CrossPseudo3DElement element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetRaysControlPoint,
			SetRaysControlPoint,
			"Location,Size,Rotation,RaysVector,DepthVector");

		this.AddAdornerPoint(
			adorners,
			element,
			GetControlPoint,
			SetControlPoint,
			"Location,Size,Rotation,RaysVector,DepthVector");
	}

	///<inheritdoc cref="CrossPseudo3DElement.RelativeRaysVector"/>
	public Vector2D GetRaysControlPoint(CrossPseudo3DElement element)
	{
		// With Size (100,80) and relative rays (0.2,0.25), the handle sits at (20, 80-20) =
		// (20,60).
		var resulnt = new Vector2D(element.RelativeRaysVector.X * element.Size.X, element.Size.Y - element.RelativeRaysVector.Y * element.Size.Y);
		return element.ToExternalCoords(resulnt);
	}
	///<inheritdoc cref="CrossPseudo3DElement.RelativeRaysVector"/>
	public void SetRaysControlPoint(CrossPseudo3DElement element, Vector2D value)
	{
		// The next lines divide by both size components, so a near-zero Square returns early and
		// leaves the rays unchanged.
		if (element.Square < 1e-09)
			return;

		var v = element.ToInternalCoords(value);
		// This inverts the getter: a drag to (20,60) on Size (100,80) gives relative rays
		// (0.2,0.25).
		element.RelativeRaysVector = new Vector2D(v.X / element.Size.X, (element.Size.Y - v.Y) / element.Size.Y);
	}

	///<inheritdoc cref="CrossPseudo3DElement.DepthVector"/>
	public Vector2D GetControlPoint(CrossPseudo3DElement element)
	{
		// With Size (100,80), rays (20,20) and depth (30,-10), the handle is at (100-30-20, 10+20)
		// = (50,30).
		var resulnt = new Vector2D(element.Size.X - element.ActualDepthVector.X - element.RelativeRaysVector.X * element.Size.X, -element.ActualDepthVector.Y + element.RelativeRaysVector.Y * element.Size.Y);

		return element.ToExternalCoords(resulnt);
	}
	///<inheritdoc cref="CrossPseudo3DElement.DepthVector"/>
	public void SetControlPoint(CrossPseudo3DElement element, Vector2D value)
	{
		var v = element.ToInternalCoords(value);
		var size = element.Size;
		var raysX = element.RelativeRaysVector.X * size.X;
		var raysY = element.RelativeRaysVector.Y * size.Y;
		// Displacements are measured inward from the rays' edges and floored at zero, so drags
		// past those edges count as zero.
		var displacementX = System.Math.Max(0, v.X - element.RelativeRaysVector.X * element.Size.X);
		var displacementY = System.Math.Max(0, element.Size.Y - v.Y - element.RelativeRaysVector.Y * element.Size.Y);
		// Depth X is what remains after both rays and the displacement; Y is the same, negated. A
		// drag to (50,30) with rays (20,20) gives displacements (30,30) and depth (30,-10), which
		// matches the getter.
		element.ActualDepthVector = new Vector2D(System.Math.Max(0, size.X - 2 * raysX - displacementX), -System.Math.Max(0, size.Y - 2 * raysY - displacementY));
	}
}
