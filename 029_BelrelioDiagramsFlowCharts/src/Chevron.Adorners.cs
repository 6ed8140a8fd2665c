/*
 * Adds four drag handles to a chevron: two set the shared corner radius and two set the shared
 * arrow displacement. Each getter maps a point from the chevron's own frame to outside coordinates
 * with ToExternalCoords. Each setter maps the dragged point back with ToInternalCoords and keeps
 * only the component along ChevronDirection.
 */
using Belrelio.Diagrams.FlowCharts; using Belrelio;
using System;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.FlowCharts
{	
	[AdornersProvider(typeof(Chevron))]
	public class ChevronAdornersProvider : AdornersProvider<Chevron>
	{
		public override void GetAdorners(Chevron element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			
			// This condition holds only for a Corner left side.
			AddAdornerPoint(adorners, element,
				GetLeftCornerControlPoint,
				SetLeftCornerControlPoint,
				"Location,Size,Rotation,CornerRadius,LeftSideKind",
				() => element.LeftSideKind == ChevronSideKind.Corner,
				"LeftSideKind"
				);
			// Both corner setters write the same AbsoluteCornerRadius, so this condition excludes
			// a Corner left side; at most one corner handle's condition then holds.
			AddAdornerPoint(adorners, element,
				GetRightCornerControlPoint,
				SetRightCornerControlPoint,
				"Location,Size,Rotation,CornerRadius,LeftSideKind,RightSideKind",
				() => element.LeftSideKind != ChevronSideKind.Corner && element.RightSideKind == ChevronSideKind.Corner,
				"LeftSideKind,RightSideKind"
				);
			
			AddAdornerPoint(adorners, element,
				GetLeftArrowControlPoint,
				SetLeftArrowControlPoint,
				"Location,Size,Rotation,ArrowDisplacement,LeftSideKind",
				() => Chevron.IsArrow(element.LeftSideKind),
				"LeftSideKind"
				);
			
			AddAdornerPoint(adorners, element,
				GetRightArrowControlPoint,
				SetRightArrowControlPoint,
				"Location,Size,Rotation,ArrowDisplacement,RightSideKind",
				() => Chevron.IsArrow(element.RightSideKind),
				"RightSideKind"
				);
		}
		
		
		
		/// <summary>
		/// Horizontally the point sits on the bottom edge, AbsoluteCornerRadius in from the left
		/// end; vertically it sits on the right edge.
		/// </summary>
		public Vector2D GetLeftCornerControlPoint(Chevron element)
		{
			return element.ChevronDirection == Direction.Vertical ?
				element.ToExternalCoords(new Vector2D(element.Size.X, element.AbsoluteCornerRadius)) :
				element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
		}
		public void SetLeftCornerControlPoint(Chevron element, Vector2D value)
		{
			element.AbsoluteCornerRadius = element.ToInternalCoords(value)[element.ChevronDirection];
			
		}	
		public Vector2D GetRightCornerControlPoint(Chevron element)
		{
			return element.ChevronDirection == Direction.Vertical ?
				element.ToExternalCoords(new Vector2D(element.Size.X, element.Size.Y - element.AbsoluteCornerRadius)) :
				element.ToExternalCoords(new Vector2D(element.Size.X - element.AbsoluteCornerRadius, element.Size.Y));
		}
		public void SetRightCornerControlPoint(Chevron element, Vector2D value)
		{
			// Measured back from the far end: for a horizontal chevron 32 wide, dropping the
			// handle at x = 26 gives a radius of 6.
			element.AbsoluteCornerRadius = element.Size[element.ChevronDirection] - element.ToInternalCoords(value)[element.ChevronDirection];
		}
		
		
		public Vector2D GetLeftArrowControlPoint(Chevron element)
		{
			return element.ToExternalCoords(element.ChevronDirection == Direction.Vertical ?
				element.TextBounds.TopCenter :
				element.TextBounds.LeftCenter);
		}
		public void SetLeftArrowControlPoint(Chevron element, Vector2D value)
		{
			// Math.Abs keeps the displacement positive when the handle is dragged past the start
			// edge.
			element.AbsoluteArrowDisplacement = Math.Abs((element.ToInternalCoords(value))[element.ChevronDirection]);
		}
		
		public Vector2D GetRightArrowControlPoint(Chevron element)
		{
			return element.ToExternalCoords(element.ChevronDirection == Direction.Vertical ?
				element.TextBounds.BottomCenter :
				element.TextBounds.RightCenter);
		}
		public void SetRightArrowControlPoint(Chevron element, Vector2D value)
		{
			// Distance from the far end, so dropping at x = 28 on a 32-wide horizontal chevron
			// gives a displacement of 4.
			element.AbsoluteArrowDisplacement = Math.Abs((element.Size[element.ChevronDirection] -
				element.ToInternalCoords(value)[element.ChevronDirection]));
		}
	}
}
