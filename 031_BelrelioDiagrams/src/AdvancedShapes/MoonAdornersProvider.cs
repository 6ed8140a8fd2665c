/*
 * Adds one moon handle that edits R. The handle is placed at RelativeR times the width and at half
 * the height.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes;

[AdornersProvider(typeof(Moon))]
public class MoonAdornersProvider : AdornersProvider<Moon> {
	public override void GetAdorners(Moon element, IList<Adorner> adorners) {
		base.GetAdorners(element, adorners);
		this.AddAdornerPoint(adorners, element, GetControlPoint, SetControlPoint, 
			$"{nameof(Moon.Location)},{nameof(Moon.Size)},{nameof(Moon.Rotation)},{nameof(Moon.R)}");
	}

	public Vector2D GetControlPoint(Moon element) {
		var value = element.Size.MultiplyComponents(new Vector2D(element.RelativeR, 0.5d));
		return element.ToExternalCoords(value);
	}

	public void SetControlPoint(Moon element, Vector2D value) {
		// Skips the update when Square is below 1e-9, before dividing by Size. Otherwise only the
		// relative X is kept, so width 200 and internal x 50 give 0.25.
		if (element.Square < 1e-9) {
			return;
		}
		value = element.ToInternalCoords(value).DivideComponents(element.Size);
		element.RelativeR = value.X;
	}
}
