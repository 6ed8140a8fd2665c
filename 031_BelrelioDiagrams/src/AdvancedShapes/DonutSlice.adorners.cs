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
///<seealso cref="DonutSlice"/>
[AdornersProvider(typeof(DonutSlice))]
public class DnutSliceAdornersProvider : AdornersProvider<DonutSlice>
{
	///<inheritdoc/>
	public override void GetAdorners(DonutSlice element, IList<Adorner> adorners)
	{
		base.GetAdorners(element, adorners);

		this.AddAdornerPoint(
			adorners,
			element,
			GetControlPoint,
			SetControlPoint,
			"Location,Size,Rotation,Width");
	}

	///<inheritdoc cref="DonutSlice.Width"/>
	public Vector2D GetControlPoint(DonutSlice element) => element.ToExternalCoords(new Vector2D(element.Size.X / 2.0, element.AbsoluteWidth));
	///<inheritdoc cref="DonutSlice.Width"/>
	public void SetControlPoint(DonutSlice element, Vector2D value) => element.AbsoluteWidth = element.ToInternalCoords(value).Y;
}
