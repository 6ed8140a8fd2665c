using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Chevrons
{
	/// <summary>
	/// Provides UX behaviour fo <see cref="Chevron"/> element
	/// </summary>
	[AdornersProvider (typeof (Chevron))]
	public class ChevronAdornersProvider : AdornersProvider<Chevron>
	{
		/// <summary>
		/// Builds a list of chevron adorners
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <param name="adorners">an adorner list</param>
		public override void GetAdorners (Chevron element, IList<Adorner> adorners)
		{
			base.GetAdorners (element, adorners);

			// Both corner handles edit the same AbsoluteCornerRadius. The left handle wins when
			// the left side is rounded, so only one corner handle is ever visible.
			this.AddAdornerPoint (adorners, element, GetLeftCornerControlPoint, SetLeftCornerControlPoint,
									  "Location,Size,Rotation,CornerRadius,LeftSideKind", 
									  () => element.LeftSideKind == ChevronSideKind.Rounded,
									  "LeftSideKind");

			// This handle shows only when the left side is not rounded, so it never appears next
			// to the left corner handle.
			this.AddAdornerPoint (adorners, element, GetRightCornerControlPoint, SetRightCornerControlPoint, 
									  "Location,Size,Rotation,CornerRadius,LeftSideKind,RightSideKind", 
									  () => element.LeftSideKind != ChevronSideKind.Rounded && element.RightSideKind == ChevronSideKind.Rounded,
									  "LeftSideKind,RightSideKind");

			// The arrow handles follow the left and right side kinds separately and both edit
			// AbsoluteArrowDisplacement. Both can be shown at once.
			this.AddAdornerPoint (adorners, element, GetLeftArrowControlPoint, SetLeftArrowControlPoint, 
									  "Location,Size,Rotation,ArrowDisplacement,LeftSideKind",
									  () => Chevron.IsArrow (element.LeftSideKind), "LeftSideKind");

			this.AddAdornerPoint (adorners, element, GetRightArrowControlPoint, SetRightArrowControlPoint, 
									  "Location,Size,Rotation,ArrowDisplacement,RightSideKind",
									  () => Chevron.IsArrow (element.RightSideKind), "RightSideKind");
		}

		/// <summary>
		/// Converts left corner radius to control point
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <returns>a control point</returns>
		public Vector2D GetLeftCornerControlPoint (Chevron element)
		{
			// The handle sits on the far edge and is offset from the start by the radius along the
			// chevron direction.
			if (element.ChevronDirection == Direction.Vertical)
			{
				return element.ToExternalCoords (new Vector2D (element.Size.X, element.AbsoluteCornerRadius));
			}
			else
			{
				return element.ToExternalCoords (new Vector2D (element.AbsoluteCornerRadius, element.Size.Y));
			}
		}

		/// <summary>
		/// Converts control point to  left corner radius
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <param name="value">a control point</param>
		public void SetLeftCornerControlPoint (Chevron element, Vector2D value)
		{
			// Only the coordinate along the chevron direction is kept. Dragging across the chevron
			// has no effect.
			element.AbsoluteCornerRadius = element.ToInternalCoords (value)[element.ChevronDirection];
		}

		/// <summary>
		/// Converts right corner radius to control point
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <returns>a control point</returns>
		public Vector2D GetRightCornerControlPoint (Chevron element)
		{
			if (element.ChevronDirection == Direction.Vertical)
			{
				// The point is mirrored from the end of the shape, so the same radius sits the
				// same distance in from the opposite corner.
				return element.ToExternalCoords (new Vector2D (element.Size.X, element.Size.Y - element.AbsoluteCornerRadius));
			}
			else
			{
				return element.ToExternalCoords (new Vector2D (element.Size.X - element.AbsoluteCornerRadius, element.Size.Y));
			}
		}

		/// <summary>
		/// Converts control point to right corner radius
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <param name="value">a control point</param>
		public void SetRightCornerControlPoint (Chevron element, Vector2D value)
		{
			// This is measured back from the end. For a width of 32 and a handle at x = 26, the
			// radius is 6.
			element.AbsoluteCornerRadius = element.Size[element.ChevronDirection] - element.ToInternalCoords (value)[element.ChevronDirection];
		}

		/// <summary>
		/// Converts left arrow displacement value to control point
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <returns>a control point</returns>
		public Vector2D GetLeftArrowControlPoint (Chevron element)
		{
			// The handle is placed on the near edge of the text bounds, not on the outline.
			return element.ToExternalCoords (element.ChevronDirection == Direction.Vertical ? element.TextBounds.TopCenter : element.TextBounds.LeftCenter);
		}

		/// <summary>
		/// Converts control point to arrow displacement value
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <param name="value">a control point</param>
		public void SetLeftArrowControlPoint (Chevron element, Vector2D value)
		{
			// Math.Abs keeps the displacement non-negative when the handle is dragged outside the
			// shape.
			element.AbsoluteArrowDisplacement = Math.Abs (element.ToInternalCoords (value)[element.ChevronDirection]);
		}

		/// <summary>
		/// Converts right arrow displacement value to control point
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <returns>a control point</returns>
		public Vector2D GetRightArrowControlPoint (Chevron element)
		{
			return element.ToExternalCoords (element.ChevronDirection == Direction.Vertical ? element.TextBounds.BottomCenter : element.TextBounds.RightCenter);
		}

		/// <summary>
		/// Converts control point to right arrow displacement value
		/// </summary>
		/// <param name="element">a chevron</param>
		/// <param name="value">a control point</param>
		public void SetRightArrowControlPoint (Chevron element, Vector2D value)
		{
			// For a width of 32 and a handle at x = 30, the displacement is 2. Dragging past the
			// end gives the same positive value.
			element.AbsoluteArrowDisplacement = Math.Abs (element.Size[element.ChevronDirection] - element.ToInternalCoords (value)[element.ChevronDirection]);
		}
	}
}
