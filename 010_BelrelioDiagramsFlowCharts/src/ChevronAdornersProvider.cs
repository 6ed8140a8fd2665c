/*
 * Defines drag handles for a Chevron: a corner-radius handle on the left or right end, and
 * arrow-displacement handles on each end. Each handle is shown only while its predicate on
 * LeftSideKind or RightSideKind holds. Getters build positions in the chevron's internal
 * coordinates and map them out with ToExternalCoords. Setters map the drag back with
 * ToInternalCoords and keep only the component along ChevronDirection. ChevronGroup gets a
 * provider with no overrides, so only the base adorners apply to it.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(Chevron))]
    public class ChevronAdornersProvider:AdornersProvider<Chevron>
    {
        public override void GetAdorners(Chevron element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners,element, this.GetLeftCornerControlPoint, this.SetLeftCornerControlPoint,
                "Location,Size,Rotation,CornerRadius,LeftSideKind",
                () => element.LeftSideKind == ChevronSideKind.Corner,
                "LeftSideKind"
                );
            // This handle appears only when the left end is not a corner, so at most one corner
            // handle shows at a time; both edit the same AbsoluteCornerRadius.
            this.AddAdornerPoint(adorners, element, this.GetRightCornerControlPoint, this.SetRightCornerControlPoint,
                "Location,Size,Rotation,CornerRadius,LeftSideKind,RightSideKind",
                () => element.LeftSideKind!=ChevronSideKind.Corner && element.RightSideKind == ChevronSideKind.Corner,
                "LeftSideKind,RightSideKind"
                );
            this.AddAdornerPoint(adorners, element, this.GetLeftArrowControlPoint, this.SetLeftArrowControlPoint,
                "Location,Size,Rotation,ArrowDisplacement,LeftSideKind",
                () => Chevron.IsArrow(element.LeftSideKind),
                "LeftSideKind"
                );
            this.AddAdornerPoint(adorners, element, this.GetRightArrowControlPoint, this.SetRightArrowControlPoint,
                "Location,Size,Rotation,ArrowDisplacement,RightSideKind",
                () => Chevron.IsArrow(element.RightSideKind),
                "RightSideKind"
                );
        }
        public Vector2D GetLeftCornerControlPoint(Chevron element)
        {
            // In the vertical direction the handle is on the right edge, a radius down from the
            // top; otherwise it is on the bottom edge, a radius in from the left.
            if(element.ChevronDirection==Direction.Vertical)
            {
                return element.ToExternalCoords(new Vector2D(element.Size.X, element.AbsoluteCornerRadius));
            }
            return element.ToExternalCoords(new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
        }
        public void SetLeftCornerControlPoint(Chevron element,Vector2D value)
        {
            // Indexing by ChevronDirection picks the axis coordinate; a horizontal chevron dragged
            // to internal (12, 30) gets radius 12.
            element.AbsoluteCornerRadius = element.ToInternalCoords(value)[element.ChevronDirection];
        }
        public Vector2D GetRightCornerControlPoint(Chevron element)
        {
            if (element.ChevronDirection == Direction.Vertical)
            {
                return element.ToExternalCoords(new Vector2D(element.Size.X, element.Size.Y-element.AbsoluteCornerRadius));
            }
            return element.ToExternalCoords(new Vector2D(element.Size.X-element.AbsoluteCornerRadius, element.Size.Y));
        }
        public void SetRightCornerControlPoint(Chevron element, Vector2D value)
        {
            // The radius is measured from the far end: with a length of 200 along the axis, a drag
            // to 185 gives 15.
            element.AbsoluteCornerRadius = element.Size[element.ChevronDirection]-element.ToInternalCoords(value)[element.ChevronDirection];
        }
        public Vector2D GetLeftArrowControlPoint(Chevron element)
        {
            return element.ToExternalCoords(element.ChevronDirection == Direction.Vertical ? element.TextBounds.TopCenter : element.TextBounds.LeftCenter);
        }
        public void SetLeftArrowControlPoint(Chevron element, Vector2D value)
        {
            // Math.Abs keeps the displacement non-negative even when the handle is dragged past
            // the chevron's start.
            element.AbsoluteArrowDisplacement = Math.Abs(element.ToInternalCoords(value)[element.ChevronDirection]);
        }
        public Vector2D GetRightArrowControlPoint(Chevron element)
        {
            return element.ToExternalCoords(element.ChevronDirection == Direction.Vertical ? element.TextBounds.BottomCenter : element.TextBounds.RightCenter);
        }
        public void SetRightArrowControlPoint(Chevron element, Vector2D value)
        {
            // The displacement is measured from the far end and made absolute: with a length of
            // 200, a drag to 170 gives 30 and a drag to 210 gives 10.
            element.AbsoluteArrowDisplacement = Math.Abs(element.Size[element.ChevronDirection] - element.ToInternalCoords(value)[element.ChevronDirection]);
        }
    }

    [AdornersProvider(typeof(ChevronGroup))]
    public class ChevronGroupAdornersProvider : AdornersProvider<ChevronGroup>
    {
    }
}
