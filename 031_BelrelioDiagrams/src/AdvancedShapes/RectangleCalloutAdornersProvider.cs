/*
 * Adds left and right control-point handles to a rectangle callout, converting between internal
 * and external coordinates. Unlike the ellipse callout, the setters store the converted point
 * without clamping it to any rectangle.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes;

[AdornersProvider(typeof(RectangleCallout))]
public class RectangleCalloutAdornersProvider : AdornersProvider<RectangleCallout> {
	public override void GetAdorners(RectangleCallout element, IList<Adorner> adorners) {
		base.GetAdorners(element, adorners);
		// nameof yields only the member name, so the EllipseCallout qualifiers produce the same
		// text as RectangleCallout ones would.
		this.AddAdornerPoint(adorners, element, GetLeftControlPoint, SetLeftControlPoint,
			$"{nameof(EllipseCallout.Location)},{nameof(EllipseCallout.Size)},{nameof(EllipseCallout.Rotation)},{nameof(RectangleCallout.ControlPoint)}");
		this.AddAdornerPoint(adorners, element, GetRightControlPoint, SetRightControlPoint,
			$"{nameof(EllipseCallout.Location)},{nameof(EllipseCallout.Size)},{nameof(EllipseCallout.Rotation)},{nameof(CalloutBase.ControlPoint)}");
	}

	public Vector2D GetLeftControlPoint(RectangleCallout element) {
		return element.ToExternalCoords(element.LeftControlPoint);
	}

	public void SetLeftControlPoint(RectangleCallout element, Vector2D value) {
		element.LeftControlPoint = element.ToInternalCoords(value);
	}

	public Vector2D GetRightControlPoint(RectangleCallout element) {
		return element.ToExternalCoords(element.RightControlPoint);
	}

	public void SetRightControlPoint(RectangleCallout element, Vector2D value) {
		element.RightControlPoint = element.ToInternalCoords(value);
	}
}
