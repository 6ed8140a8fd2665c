/*
 * Gives an ellipse callout three draggable handles on top of the base adorners: one for the corner
 * radius and two for the callout control points. Each getter takes a point in the element's
 * internal coordinates and maps it out with ToExternalCoords. Each setter maps the dragged
 * position back with ToInternalCoords before storing it on the element.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes;

[AdornersProvider(typeof(EllipseCallout))]
public class EllipseCalloutAdornersProvider : AdornersProvider<EllipseCallout> {
	public override void GetAdorners(EllipseCallout element, IList<Adorner> adorners) {
		base.GetAdorners(element, adorners);
		this.AddAdornerPoint(adorners, element, GetRoundControlPoint, SetRoundControlPoint,
			$"{nameof(EllipseCallout.Location)},{nameof(EllipseCallout.Size)},{nameof(EllipseCallout.Rotation)},{nameof(EllipseCallout.RoundRadius)}");
		this.AddAdornerPoint(adorners, element, GetLeftControlPoint, SetLeftControlPoint,
			$"{nameof(EllipseCallout.Location)},{nameof(EllipseCallout.Size)},{nameof(EllipseCallout.Rotation)},{nameof(CalloutBase.ControlPoint)}");
		this.AddAdornerPoint(adorners, element, GetRightControlPoint, SetRightControlPoint,
			$"{nameof(EllipseCallout.Location)},{nameof(EllipseCallout.Size)},{nameof(EllipseCallout.Rotation)},{nameof(CalloutBase.ControlPoint)}");
	}

	public Vector2D GetRoundControlPoint(EllipseCallout element) {		
		return element.ToExternalCoords(new Vector2D(element.AbsoluteRoundRadius, element.Size.Y));
	}

	/// <summary>
	/// Only the internal X is kept, so dragging the handle vertically does not change the radius.
	/// </summary>
	public void SetRoundControlPoint(EllipseCallout element, Vector2D value) {
		element.AbsoluteRoundRadius = element.ToInternalCoords(value).X;
	}

	public Vector2D GetLeftControlPoint(EllipseCallout element) {
		return element.ToExternalCoords(element.LeftControlPoint);
	}

	/// <summary>
	/// The stored point goes through Clamp on InnerRectangle, the same step the right control point
	/// uses.
	/// </summary>
	public void SetLeftControlPoint(EllipseCallout element, Vector2D value) {
		element.LeftControlPoint = this.InnerRectangle(element).Clamp(element.ToInternalCoords(value));
	}

	public Vector2D GetRightControlPoint(EllipseCallout element) {
		return element.ToExternalCoords(element.RightControlPoint);
	}

	public void SetRightControlPoint(EllipseCallout element, Vector2D value) {
		element.RightControlPoint = this.InnerRectangle(element).Clamp(element.ToInternalCoords(value));
	}

	/// <summary>
	/// Insets the element's size by the absolute radius on every side. For Size (100, 60) and
	/// radius 10, the arguments are 10, 10, 80, 40.
	/// </summary>
	private Rectangle2D InnerRectangle(EllipseCallout element) {
		return new Rectangle2D(element.AbsoluteRoundRadius, element.AbsoluteRoundRadius,
			element.Size.X - 2d * element.AbsoluteRoundRadius, element.Size.Y - 2d * element.AbsoluteRoundRadius);
	}
}
