/*
 * Supplies drag handles for a Chevron's corner radius and arrow depth. Each handle converts
 * between the chevron's internal coordinates and external coordinates, and its setter reads only
 * the component along ChevronDirection. Each handle is shown only when the matching side kind is
 * set. The left corner handle wins when both sides are round, so at most one corner handle appears
 * at a time. The arrow handles sit at the middle of the text area's leading and trailing edges.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [AdornersProvider(typeof(Chevron))]
    public class ChevronAdornersProvider : AdornersProvider<Chevron>
    {
        public override void GetAdorners(Chevron element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            // Shown only while the left side is Round.
            this.AddAdornerPoint(adorners, element,
                e => GetLeftCornerControlPoint(e),
                (e, v) => SetLeftCornerControlPoint(e, v),
                "Location,Size,Rotation,CornerRadius,LeftSideKind",
                () => element.LeftSideKind == ChevronSideKind.Round,
                "LeftSideKind");

            // Shown only when the left side is not Round but the right side is, so the two corner
            // handles never appear together.
            this.AddAdornerPoint(adorners, element,
                e => GetRightCornerControlPoint(e),
                (e, v) => SetRightCornerControlPoint(e, v),
                "Location,Size,Rotation,CornerRadius,LeftSideKind,RightSideKind",
                () => element.LeftSideKind != ChevronSideKind.Round 
                    && element.RightSideKind == ChevronSideKind.Round,
                "LeftSideKind,RightSideKind");

            // The arrow handles appear for each side whose kind Chevron.IsArrow accepts, and can
            // both appear at once.
            this.AddAdornerPoint(adorners, element,
                e => GetLeftArrowControlPoint(e),
                (e, v) => SetLeftArrowControlPoint(e, v),
                "Location,Size,Rotation,ArrowDisplacement,LeftSideKind",
                () => Chevron.IsArrow(element.LeftSideKind),
                "LeftSideKind");

            this.AddAdornerPoint(adorners, element,
                e =>
                {
                    return GetRightArrowControlPoint(e);
                },
                (e, v) => SetRightArrowControlPoint(e, v),
                "Location,Size,Rotation,ArrowDisplacement,RightSideKind",
                () => Chevron.IsArrow(element.RightSideKind),
                "RightSideKind");

        }

        public Vector2D GetLeftCornerControlPoint(Chevron element)
        {
            if (element.ChevronDirection == Direction.Horizontal)
                return element.ToExternalCoords(
                    new Vector2D(element.Size.X, element.AbsoluteCornerRadius));
            else
                return element.ToExternalCoords(
                    new Vector2D(element.AbsoluteCornerRadius, element.Size.Y));
        }

        /// <summary>
        /// Takes the dragged point's coordinate along the chevron direction as the new absolute
        /// corner radius.
        /// </summary>
        public void SetLeftCornerControlPoint(Chevron element, Vector2D value)
        {
            Vector2D v = element.ToInternalCoords(value);
            element.AbsoluteCornerRadius = v[element.ChevronDirection];
        }


        public Vector2D GetRightCornerControlPoint(Chevron element)
        {
            if (element.ChevronDirection == Direction.Horizontal)
                return element.ToExternalCoords(
                    new Vector2D(element.Size.X, element.Size.Y - element.AbsoluteCornerRadius));
            else
                return element.ToExternalCoords(
                    new Vector2D(element.Size.X - element.AbsoluteCornerRadius, element.Size.Y));
        }

        /// <summary>
        /// Measured from the far edge: with a length of 200 along the direction, a drag to 170
        /// gives a radius of 30.
        /// </summary>
        public void SetRightCornerControlPoint(Chevron element, Vector2D value)
        {
            Vector2D v = element.ToInternalCoords(value);
            element.AbsoluteCornerRadius = element.Size[element.ChevronDirection] - v[element.ChevronDirection];
        }



        public Vector2D GetLeftArrowControlPoint(Chevron element)
        {
            return element.ToExternalCoords(
                element.ChevronDirection == Direction.Horizontal ?
                    element.TextBounds.TopCenter :
                    element.TextBounds.LeftCenter);
        }

        public void SetLeftArrowControlPoint(Chevron element, Vector2D value)
        {
            Vector2D v = element.ToInternalCoords(value);
            // The absolute value keeps the displacement from going negative when the handle is
            // dragged past the origin.
            element.AbsoluteArrowDisplacement = Math.Abs(v[element.ChevronDirection]);
        }

        public Vector2D GetRightArrowControlPoint(Chevron element)
        {
            return element.ToExternalCoords(
                element.ChevronDirection == Direction.Horizontal ?
                    element.TextBounds.BottomCenter :
                    element.TextBounds.RightCenter);
        }

        public void SetRightArrowControlPoint(Chevron element, Vector2D value)
        {
            Vector2D v = element.ToInternalCoords(value);
            var s = element.Size[element.ChevronDirection];
            // Measured back from the far edge, so on a 200-long chevron a drag to 180 or to 220
            // both give 20.
            element.AbsoluteArrowDisplacement = Math.Abs(s - v[element.ChevronDirection]);
        }
    }
}
