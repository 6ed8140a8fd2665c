/*
 * Five handles edit a gear's StartAngle, RelativeInnerRadius, Sides, NotchWidth and StepWidth. The
 * angular handles sit at StartAngle − 90° plus some number of sectors of 360°/Sides: 1 for the
 * angle, 1.5 for the inner radius, 2 for the notch and 2.5 for the step. Each lies either on the
 * outer ellipse or on that ellipse scaled by RelativeInnerRadius. Each setter turns the drag back
 * into an ellipse angle with Atan2 and removes the same sector offset its getter added. The Sides
 * handle instead slides along the vertical line through the centre.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{

	[AdornersProvider(typeof(Gear))]
	public class GearAdornersProvider : AdornersProvider<Gear>
	{
		public override void GetAdorners(Gear element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetRadius2ControlPoint, this.SetRadius2ControlPoint, "Location,Size,Rotation,StartAngle,Sides");
			this.AddAdornerPoint(adorners, element, this.GetRadiusControlPoint, this.SetRadiusControlPoint, "Location,Size,Rotation,StartAngle,Sides");
			this.AddAdornerPoint(adorners, element, this.GetSidesControlPoint, this.SetSidesControlPoint, "Location,Size,Rotation,StarAngle,Sides");
			this.AddAdornerPoint(adorners, element, this.GetNotchControlPoint, this.SetNotchControlPoint, "Location,Size,Rotation,StarAngle,Sides");
			this.AddAdornerPoint(adorners, element, this.GetStepControlPoint, this.SetStepControlPoint, "Location,Size,Rotation,StarAngle,Sides");
		}

		public Vector2D GetRadius2ControlPoint(Gear element)
		{
			double radians = GeometryUtilities.ConvertToRadians(element.StartAngle) - System.Math.PI / 2.0 + 3.0 / 2.0 * (2.0 * System.Math.PI / element.Sides);
			Vector2D internalPoint = new Vector2D(element.Size.X * System.Math.Cos(radians), element.Size.Y * System.Math.Sin(radians)) / 2.0 * element.RelativeInnerRadius + element.Size / 2.0; ;
			return element.ToExternalCoords(internalPoint);
		}

		public void SetRadius2ControlPoint(Gear element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value) - (Vector2D)element.Size / 2.0;
			// Recovers the handle's raw angle, then measures the outer ellipse radius in that
			// direction.
			double newValue = Math.Atan2(internalPoint.Y * element.Size.X, internalPoint.X * element.Size.Y);
			Vector2D twistVector = new Vector2D(element.Size.X * System.Math.Cos(newValue), element.Size.Y * System.Math.Sin(newValue)) / 2.0;
			// The relative radius is the drag's distance from the centre over the outer-ellipse
			// radius in that direction, capped at 1. A drag halfway out gives 0.5.
			element.RelativeInnerRadius = Math.Min(1, internalPoint.Length / twistVector.Length);
		}

		public Vector2D GetRadiusControlPoint(Gear element)
		{
			double radians = GeometryUtilities.ConvertToRadians(element.StartAngle) - System.Math.PI / 2.0 + (2.0 * System.Math.PI / element.Sides);
			Vector2D internalPoint = new Vector2D(element.Size.X * System.Math.Cos(radians), element.Size.Y * System.Math.Sin(radians)) / 2.0 + element.Size / 2.0;
			return element.ToExternalCoords(internalPoint);
		}

		public void SetRadiusControlPoint(Gear element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value) - (Vector2D)element.Size / 2.0;
			// Undoes the getter's offset. With 6 sides (60° sectors), a drag along +x from the
			// centre gives StartAngle 0 + 90 − 60 = 30.
			double newValue = Math.Atan2(internalPoint.Y * element.Size.X, internalPoint.X * element.Size.Y) + System.Math.PI / 2.0 - (2.0 * System.Math.PI / element.Sides);
			element.StartAngle = GeometryUtilities.ConvertToDegrees(newValue);
		}

		public Vector2D GetSidesControlPoint(Gear element)
		{
			// The offset grows with Sides: at 24 sides the handle is 0.45 × Size.Y from the
			// centre, and with Size.Y 100 and 12 sides it is 22.5.
			Vector2D internalPoint = element.Size / 2.0 + new Vector2D(0, element.Sides * element.Size.Y * 0.9 / 48);
			return element.ToExternalCoords(internalPoint);
		}

		public void SetSidesControlPoint(Gear element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value) - (Vector2D)element.Size / 2.0;
			// The cast truncates toward zero before the clamp to 3..24. With Size.Y 100, an offset
			// of 30 gives 30 × 48 / 90 = 16 sides, and any negative offset gives 3.
			element.Sides = Math.Min(24, Math.Max(3, (int)(internalPoint.Y * 48.0 / (element.Size.Y * 0.9))));
		}

		public Vector2D GetNotchControlPoint(Gear element)
		{
			double radians = GeometryUtilities.ConvertToRadians(element.StartAngle) - System.Math.PI / 2.0 + 2.0 * (2.0 * System.Math.PI / element.Sides);
			// NotchWidth is a fraction of half a sector, so width 1 moves the handle 180°/Sides
			// past the two-sector mark.
			double width = Math.PI / element.Sides * (element.NotchWidth);
			double newRadians = radians + width;

			Vector2D internalPoint = element.Size / 2.0 + new Vector2D(element.Size.X * System.Math.Cos(newRadians), element.Size.Y * System.Math.Sin(newRadians)) / 2.0; ;
			return element.ToExternalCoords(internalPoint);
		}

		public void SetNotchControlPoint(Gear element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value) - (Vector2D)element.Size / 2.0;
			double newValue = Math.Atan2(internalPoint.Y * element.Size.X, internalPoint.X * element.Size.Y) + System.Math.PI / 2.0 - 2.0 * (2.0 * System.Math.PI / element.Sides);
			double startRadians = GeometryUtilities.ConvertToRadians(element.StartAngle);
			// IEEERemainder folds the difference into [−π, π] and Abs drops its sign, so dragging
			// before or after the base angle gives the same width. With 8 sides, an offset of
			// 11.25° yields 0.5 after the × Sides / π scaling and the clamp to 0..1.
			double valueRadians = Math.Abs(Math.IEEERemainder(newValue - startRadians, Math.PI * 2));
			element.NotchWidth = MathUtilities.Clamp(valueRadians * element.Sides / Math.PI, 0.0, 1.0);
		}

		public Vector2D GetStepControlPoint(Gear element)
		{
			double radians = GeometryUtilities.ConvertToRadians(element.StartAngle) - System.Math.PI / 2.0 + 2.5 * (2.0 * System.Math.PI / element.Sides);
			double width = Math.PI / element.Sides * (element.StepWidth);
			double newRadians = radians + width;

			Vector2D internalPoint = new Vector2D(element.Size.X * System.Math.Cos(newRadians), element.Size.Y * System.Math.Sin(newRadians)) / 2.0 * element.RelativeInnerRadius + element.Size / 2.0; ;
			return element.ToExternalCoords(internalPoint);
		}

		public void SetStepControlPoint(Gear element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value) - (Vector2D)element.Size / 2.0;
			// Atan2 ignores a common scale on both components, so the getter's RelativeInnerRadius
			// factor needs no undoing here. Only the 2.5-sector offset is removed.
			double newValue = Math.Atan2(internalPoint.Y * element.Size.X, internalPoint.X * element.Size.Y) + System.Math.PI / 2.0 - 2.5 * (2.0 * System.Math.PI / element.Sides);
			double startRadians = GeometryUtilities.ConvertToRadians(element.StartAngle);
			double valueRadians = Math.Abs(Math.IEEERemainder(newValue - startRadians, Math.PI * 2));
			element.StepWidth = MathUtilities.Clamp(valueRadians * element.Sides / Math.PI, 0.0, 1.0);
		}
	}
}
