/*
 * Builds drag handles for a chevron group in a flow chart. For each part that has a following
 * part, it adds point handles. Their getters map a part's ArrowBounds to the group's external
 * coordinates, and their setters map a dragged point back to internal coordinates and move portion
 * values between neighbouring parts. All measurements are taken along ChevronDirection by indexing
 * vectors with it. Some setters call OffsetRecalc before reading bounds, and the second clearance
 * setter calls it again afterwards.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    public class ChevronGroupAdornerGroup : CompositeAdorner
    {
        public ChevronGroupAdornerGroup(IContainer container, IDrawingElement element) :
            base(container, element, "Size,Location,Rotation,Elements,ArrowDisplacement,CornerRadius,ChevronGroupKind,ChevronDirection")
        {
            this.Chevrons = element as ChevronGroup;
        }

        public ChevronGroup Chevrons
        {
            get;
            set;
        }
        protected override IList<Adorner> CreateChildrenCore()

        {
            List<Adorner> children = new List<Adorner>();
            // With three ChevronGroupParts, each of the first two gets a clearance handle plus a
            // second-clearance handle on the next part, which makes four handles.
            for (int i = 0; i < Chevrons.Elements.Count; i++)
            {
                CompositeBlockPartBase el = Chevrons.Elements[i];
                ChevronGroupPart element = el as ChevronGroupPart;

                // Parts that are not ChevronGroupPart get no handles; the second handle is only
                // added when element2 is a ChevronGroupPart.
                if (element != null && i != Chevrons.Elements.Count - 1)
                {
                    CompositeBlockPartBase el2 = Chevrons.Elements[i + 1];
                    ChevronGroupPart element2 = el2 as ChevronGroupPart;
                    children.Add(new PointAdorner(this.Container, element, () => {
                        return GetClearanceControlPoint(element);
                    }, (Vector2D value) => {
                        SetClearanceControlPoint(element, value);
                    }, "Portion,ClearancePortion", false));
                    if (element2 != null)
                        children.Add(new PointAdorner(this.Container, element2, () => {
                            return GetClearance2ControlPoint(element, element2);
                        }, (Vector2D value) => {
                            SetClearance2ControlPoint(element, element2, value);
                        }, "Portion,ClearancePortion", false));
                }
            }
            return children;
        }
        /// <summary>
        /// Reads the midpoint of the text bounds' leading edge after recalculating offsets: left
        /// centre when horizontal, top centre when vertical. The result is in external coordinates.
        /// </summary>
        Vector2D GetLeftArrowControlPoint(ChevronGroupPart element)
        {
            Chevrons.OffsetRecalc();
            var rect = element.TextBounds;
            return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? rect.LeftCenter : rect.TopCenter);
        }

        void SetLeftArrowControlPoint(
            ChevronGroupPart element,
            Vector2D value)
        {
            Chevrons.OffsetRecalc();
            var rect = element.InnerBounds;
            // The displacement is the unsigned distance along ChevronDirection between the dragged
            // point, in internal coordinates, and the inner bounds' leading edge.
            element.AbsoluteArrowDisplacement = Math.Abs(Chevrons.ToInternalCoords(value)[Chevrons.ChevronDirection] - rect.TopLeft[Chevrons.ChevronDirection]);
        }

        Vector2D GetRightArrowControlPoint(ChevronGroupPart element)
        {
            Chevrons.OffsetRecalc();
            var rect = element.TextBounds;
            return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? rect.RightCenter : rect.BottomCenter);
        }

        void SetRightArrowControlPoint(
            ChevronGroupPart element,
            Vector2D value)
        {
            Chevrons.OffsetRecalc();
            var rect = element.InnerBounds;
            element.AbsoluteArrowDisplacement = Math.Abs(Chevrons.ToInternalCoords(value)[Chevrons.ChevronDirection] - rect.BottomRight[Chevrons.ChevronDirection]);
        }
        Vector2D GetClearanceControlPoint(ChevronGroupPart element)
        {
            var rect = element.ArrowBounds;
            // Uses the arrow bounds' top-right corner when horizontal and bottom-right when
            // vertical; offsets are not recalculated first.
            return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? rect.TopRight : rect.BottomRight);
        }

        void SetClearanceControlPoint(ChevronGroupPart element, Vector2D value)
        {
            var innerRectangle = element.InnerBounds;
            var arrowRectangle = element.ArrowBounds;

            var pMax = innerRectangle.TopLeft[Chevrons.ChevronDirection];
            var pMin = innerRectangle.BottomRight[Chevrons.ChevronDirection];
            // pMax is the inner start and pMin the inner end. pClearance extends past the end by
            // ClearancePortion, turned into a length at the inner span's length-per-portion rate.
            var pClearance = pMin + (pMin - pMax) / element.Portion * element.ClearancePortion;
            var dp = (Chevrons.ToInternalCoords(value) + innerRectangle.BottomRight - arrowRectangle.BottomRight)[Chevrons.ChevronDirection] - pMin;

            // Example: inner 0..100, Portion 2 and ClearancePortion 0.5 give pClearance 125 and a
            // range of -99.99..25. A dp of 10 gives realValue 0.2, so ClearancePortion becomes 0.3
            // and Portion 2.2. The .01 keeps Portion above zero.
            var clampValue = MathUtilities.Clamp(dp, pMax - pMin + .01, pClearance - pMin);
            var realValue = clampValue / (pMin - pMax) * element.Portion;

            // Portion and ClearancePortion change by the same amount in opposite directions, so
            // their sum stays fixed.
            element.ClearancePortion -= realValue;
            element.Portion += realValue;
        }

        Vector2D GetClearance2ControlPoint(ChevronGroupPart element, ChevronGroupPart element2)
        {
            var rect = element2.ArrowBounds;
            return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? rect.TopLeft : rect.TopRight);
        }

        void SetClearance2ControlPoint(ChevronGroupPart element, ChevronGroupPart element2, Vector2D value)
        {
            Chevrons.OffsetRecalc();
            var innerRectangle = element.InnerBounds;
            var innerRectangle2 = element2.InnerBounds;
            var arrowRectangle = element2.ArrowBounds;

            var pMax = innerRectangle.BottomRight[Chevrons.ChevronDirection];
            var pMin = innerRectangle2.TopLeft[Chevrons.ChevronDirection];
            var pMax2 = innerRectangle2.BottomRight[Chevrons.ChevronDirection];
            var dp = (Chevrons.ToInternalCoords(value) - arrowRectangle.TopLeft + innerRectangle2.TopLeft)[Chevrons.ChevronDirection] - pMin;

            // The handle can go back to the previous part's inner end, or forward to just short of
            // element2's inner end. Example: element ends at 100 and element2 spans 120..220 with
            // Portion 1; a dp of 30 gives realValue 0.3.
            var clampValue = MathUtilities.Clamp(dp, pMax - pMin, pMax2 - pMin - .01);
            var realValue = clampValue / (pMax2 - pMin) * element2.Portion;

            // The amount leaves element2's Portion and is added to element's ClearancePortion;
            // element2's RelativeOffset also drops by it.
            element2.RelativeOffset -= realValue;
            element.ClearancePortion += realValue;
            element2.Portion -= realValue;

            // Recalculated again after the portions change, because the clearance getters read
            // bounds without recalculating.
            Chevrons.OffsetRecalc();
        }
    }
}
