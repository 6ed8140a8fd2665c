/*
 * Adds one sun handle that edits R1, placed at half the height and at x = Size.X × (0.5 − 0.5 ×
 * RelativeR1). RelativeR1 of 1 puts it on the left edge and 0 at the centre.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes;

[AdornersProvider(typeof(Sun))]
public class SunAdornersProvider : AdornersProvider<Sun> {
	public override void GetAdorners(Sun element, IList<Adorner> adorners) {
		base.GetAdorners(element, adorners);
		this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, 
			$"{nameof(Sun.Location)},{nameof(Sun.Size)},{nameof(Sun.Rotation)},{nameof(Sun.R1)}");
	}

	public Vector2D GetControlPoint(Sun element) {
		var value = element.Size.MultiplyComponents(new Vector2D(0.5d - 0.5d * element.RelativeR1, 0.5d));
		return element.ToExternalCoords(value);
	}

	public void SetControlPoint(Sun element, Vector2D value) {
		if (element.Square < 1e-9) {
			return;
		}
		value = element.ToInternalCoords(value).DivideComponents(element.Size);
		// This inverts the getter: width 100 and internal x 20 give (0.5 − 0.2) × 2 = 0.6.
		element.RelativeR1 = (0.5d - value.X) * 2d;
	}
}
