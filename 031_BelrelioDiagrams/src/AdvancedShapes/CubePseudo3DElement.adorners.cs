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
///<seealso cref="CubePseudo3DElement"/>
[AdornersProvider(typeof(CubePseudo3DElement))]
public class CubePseudo3DElementAdornersProvider : AdornersProvider<CubePseudo3DElement>
{
	///<inheritdoc/>
	public override void GetAdorners(CubePseudo3DElement element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetControlPoint,
			SetControlPoint,
			"Location,Size,Rotation,DepthVector");
	}

	///<inheritdoc cref="CubePseudo3DElement.DepthVector"/>
	public Vector2D GetControlPoint(CubePseudo3DElement element) => element.ToExternalCoords((new Rectangle2D(Vector2D.Empty, element.Size)).Clamp(new Vector2D(element.Size.X, 0) - element.ActualDepthVector));
	///<inheritdoc cref="CubePseudo3DElement.DepthVector"/>
	public void SetControlPoint(CubePseudo3DElement element, Vector2D value) => element.ActualDepthVector = new Vector2D(element.Size.X, 0) - element.ToInternalCoords(value);
}
