/*
 * Defines a text-holding chevron shape whose two ends along ChevronDirection can each be plain,
 * rounded, a simple arrow or a stepped arrow, pointing either way. ArrowDisplacement is stored as
 * a fraction of the size across the chevron. AbsoluteArrowDisplacement turns it into a length, and
 * that length feeds the text bounds, margins, drawing and ports alike. CalcTextBounds moves each
 * end of a box along the direction by that length according to the side kinds, and TextMargins and
 * RegisterPorts build on it. DrawChevron traces one outline: the right-side kind, across to the
 * far edge, then the left-side kind; for a non-Right direction these shape the bottom and top
 * edges instead.
 */
namespace Belrelio.Diagrams.FlowCharts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Documents;

    using Belrelio.Drawing;
    using Belrelio.Serialization;

    [StoredClass("Chevrons.Chevron")]
    public class Chevron
        : TextBlockBase
        , ISupportCornerRounding
    {
        /// <summary>
        /// Stored direction of the chevron with Direction.Right as the default; DrawChevron and
        /// RegisterPorts handle every other value in one shared branch.
        /// </summary>
        public static readonly AutomatedPropertyKey ChevronDirectionPropertyKey =
            new AutomatedPropertyKey(Direction.Right);

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [UpdatesLayout]
        public Direction ChevronDirection
        {
            get { return (Direction)GetValue(ChevronDirectionPropertyKey); }
            set { this.SetValue(ChevronDirectionPropertyKey, value); }
        }

        /// <summary>
        /// Axis across the chevron; AbsoluteArrowDisplacement multiplies the relative displacement
        /// by the size along it.
        /// </summary>
        public Direction ChevronDirectionPer
        {
            get { return Vector2D.PerpendicularDirection(this.ChevronDirection); }
        }

        /// <summary>
        /// Both side kinds default to RightArrow, so a new chevron has a notch at its left end and
        /// a point at its right end.
        /// </summary>
        public static readonly AutomatedPropertyKey LeftSideKindPropertyKey =
            new AutomatedPropertyKey(ChevronSideKind.RightArrow);

        [UpdatesLayout]
        [UpdatesVisuals]
        [AutomatedProperty(IsNotNull = true)]
        public ChevronSideKind LeftSideKind
        {
            get { return (ChevronSideKind)GetValue(LeftSideKindPropertyKey); }
            set { this.SetValue(LeftSideKindPropertyKey, value); }
        }

        public static readonly AutomatedPropertyKey RightSideKindPropertyKey =
            new AutomatedPropertyKey(ChevronSideKind.RightArrow);

        [UpdatesLayout]
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public ChevronSideKind RightSideKind
        {
            get { return (ChevronSideKind)GetValue(RightSideKindPropertyKey); }
            set { this.SetValue(RightSideKindPropertyKey, value); }
        }

        /// <summary>
        /// The 0.2 default comes from the attribute below rather than the key, and the value is a
        /// fraction of the size across the chevron, not a length.
        /// </summary>
        public static readonly AutomatedPropertyKey ArrowDisplacementPropertyKey =
            new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.2, IsNotNull = true)]
        [UpdatesLayout]
        [UpdatesVisuals]
        public double ArrowDisplacement
        {
            get { return (double)GetValue(ArrowDisplacementPropertyKey); }
            set { this.SetValue(ArrowDisplacementPropertyKey, value); }
        }

        /// <summary>
        /// Clamps at zero both ways: a negative stored value reads as 0, and a negative assignment
        /// stores 0.
        /// </summary>
        public double RelativeArrowDisplacement
        {
            get { return Math.Max(this.ArrowDisplacement, 0.0); }
            set { this.ArrowDisplacement = Math.Max(value, 0.0); }
        }

        /// <summary>
        /// Turns the fraction into a length capped at half the size along the direction, so arrows
        /// cannot pass the middle. Example: 200 along, 100 across and fraction 0.2 give min(100,
        /// 20) = 20; fraction 1.5 gives min(100, 150) = 100.
        /// </summary>
        public double AbsoluteArrowDisplacement
        {
            get { return Math.Min(this.Size[this.ChevronDirection] * 0.5, this.RelativeArrowDisplacement * this.Size[this.ChevronDirectionPer]); }
            set
            {
                // A near-zero cross size would make the division below blow up, so the assignment
                // is dropped and the stored fraction kept.
                if (this.Size[this.ChevronDirectionPer] < 1e-9) return;
                // Stores the length back as a fraction under the same cap: with 200 along and 100
                // across, assigning 30 stores min(0.3, 1.0) = 0.3, and assigning 150 stores 1.0.
                this.RelativeArrowDisplacement = Math.Min(value / this.Size[this.ChevronDirectionPer], this.Size[this.ChevronDirection] * 0.5 / this.Size[this.ChevronDirectionPer]);
            }
        }

        public static readonly AutomatedPropertyKey CornerRadiusPropertyKey =
            new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
        [IsNotNegative]
        [UpdatesVisuals]
        [Styled(typeof(ISupportCornerRounding))]
        public double CornerRadius
        {
            get { return (double)GetValue(CornerRadiusPropertyKey); }
            set { this.SetValue(CornerRadiusPropertyKey, value); }
        }

        public double AbsoluteCornerRadius
        {
            // Clamps between zero and half the shorter side: on an 80 by 40 shape a value of 30
            // reads, or is stored, as 20.
            get { return MathUtilities.Clamp(CornerRadius, 0.0, Math.Min(Size.X, Size.Y) / 2.0); }
            set { CornerRadius = MathUtilities.Clamp(value, 0.0, Math.Min(Size.X, Size.Y) / 2.0); }
        }

        /// <summary>
        /// These tests group the plain and Complex variant of each pointing way together; Plain and
        /// Round count as neither.
        /// </summary>
        public static bool IsArrow(ChevronSideKind kind)
        {
            return kind == ChevronSideKind.RightArrow || kind == ChevronSideKind.ComplexRightArrow || kind == ChevronSideKind.LeftArrow || kind == ChevronSideKind.ComplexLeftArrow;
        }

        public static bool IsLeftArrow(ChevronSideKind kind)
        {
            return kind == ChevronSideKind.LeftArrow || kind == ChevronSideKind.ComplexLeftArrow;
        }

        public static bool IsRightArrow(ChevronSideKind kind)
        {
            return kind == ChevronSideKind.RightArrow || kind == ChevronSideKind.ComplexRightArrow;
        }

        public static string GetKindCaption(ChevronSideKind chevronSideKind)
        {
            // Returns the enum member's name, or null for a value with no named member, as
            // Enum.GetName does.
            return Enum.GetName(typeof(ChevronSideKind), chevronSideKind);
        }

        public static List<ChevronSideKind> BuildKindList()
        {
            // Builds a new list on each call, in a fixed order with Plain first, so callers can
            // change it without affecting others.
            return new List<ChevronSideKind>() { ChevronSideKind.Plain, ChevronSideKind.Round, ChevronSideKind.LeftArrow, ChevronSideKind.RightArrow, ChevronSideKind.ComplexLeftArrow, ChevronSideKind.ComplexRightArrow };
        }

        /// <summary>
        /// Swaps each arrow for the opposite-pointing variant of the same style; Plain, Round and
        /// any other value come back unchanged.
        /// </summary>
        public static ChevronSideKind KindInvert(ChevronSideKind kind)
        {
            switch (kind)
            {
                case ChevronSideKind.LeftArrow:
                    return ChevronSideKind.RightArrow;
                case ChevronSideKind.RightArrow:
                    return ChevronSideKind.LeftArrow;
                case ChevronSideKind.ComplexLeftArrow:
                    return ChevronSideKind.ComplexRightArrow;
                case ChevronSideKind.ComplexRightArrow:
                    return ChevronSideKind.ComplexLeftArrow;
                default:
                    return kind;
            }
        }

        public Rectangle2D TextBounds
        {
            // Text area in the shape's own coordinates, computed from a rectangle at the origin
            // with the current Size.
            get { return CalcTextBounds(new Rectangle2D(Belrelio.Vector2D.Empty, Size), this.AbsoluteArrowDisplacement, this.LeftSideKind, this.RightSideKind, this.ChevronDirection); }
        }

        /// <summary>
        /// Moves the start of the box along direction by j for the left-side kind and the end by k
        /// for the right-side kind. A right-pointing kind adds displ, a left-pointing one subtracts
        /// it, and Plain or Round leave the end alone. Example: length 200 along, displ 20, left
        /// RightArrow and right Plain give j = 20, k = 0, so the box starts at 20 with length 180.
        /// </summary>
        public static Rectangle2D CalcTextBounds(Rectangle2D bounds, double absoluteArrowDisplacement, ChevronSideKind leftSideKind, ChevronSideKind rightSideKind, Direction direction)
        {
            var displ = absoluteArrowDisplacement;
            var j = 0.0;
            var k = 0.0;
            if (IsRightArrow(leftSideKind)) j += displ;
            if (IsLeftArrow(leftSideKind)) j -= displ;
            if (IsRightArrow(rightSideKind)) k += displ;
            if (IsLeftArrow(rightSideKind)) k -= displ;
            var p = bounds.Location;
            var s = bounds.Size;
            // Shifting the location by j and the length by k - j puts the far end at its old
            // position plus k.
            p[direction] += j;
            s[direction] += k - j;
            return new Rectangle2D(p, s);
        }

        /// <summary>
        /// Same walk with every sign flipped, so each end moves the opposite way: left RightArrow,
        /// right Plain and displ 20 give a start at -20 and length 220.
        /// </summary>
        public static Rectangle2D CalcArrowBounds(Rectangle2D bounds, double absoluteArrowDisplacement, ChevronSideKind leftSideKind, ChevronSideKind rightSideKind, Direction direction)
        {
            var displ = absoluteArrowDisplacement;
            var j = 0.0;
            var k = 0.0;
            if (IsRightArrow(leftSideKind)) j -= displ;
            if (IsLeftArrow(leftSideKind)) j += displ;
            if (IsRightArrow(rightSideKind)) k -= displ;
            if (IsLeftArrow(rightSideKind)) k += displ;
            var p = bounds.Location;
            var s = bounds.Size;
            p[direction] += j;
            s[direction] += k - j;
            return new Rectangle2D(p, s);
        }

        public override Margins TextMargins
        {
            get
            {
                // Each margin is the gap between the shape and its text bounds plus 4. With the
                // CalcTextBounds example the margin at the start is 20 + 4 = 24 and at the end 0 +
                // 4 = 4, while the two margins across the direction stay 4.
                var bounds = new Rectangle2D(Vector2D.Empty, Size);
                var textBounds = TextBounds;
                var margins = new Margins(textBounds.Left - bounds.Left + 4, bounds.Right - textBounds.Right + 4,
                    textBounds.Top - bounds.Top + 4, bounds.Bottom - textBounds.Bottom + 4);
                return margins;
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // Passes the raw CornerRadius; DrawChevron applies its own cap of half the width and
            // half the height.
            DrawChevron(context, new Rectangle2D(Vector2D.Empty, Size), this.CornerRadius, this.AbsoluteArrowDisplacement, this.LeftSideKind, this.RightSideKind, this.ChevronDirection, Fill, this.GetPen());
        }

        /// <summary>
        /// Maps unit-space points into a box. Each point has X and Y swapped first when swap is
        /// set, is scaled component-wise by size and is added to location. A negative size
        /// component mirrors the points, which lets DrawChevron reuse one profile for both sides
        /// and both pointing ways. Example: (0.4, 0.5) swapped is (0.5, 0.4); with size (40, 100)
        /// it lands at location + (20, 40).
        /// </summary>
        static Vector2D[] ApplyRelPosition(Vector2D[] source, Vector2D location, Vector2D size, bool swap)
        {
            var v = new Vector2D[source.Length];
            for (var i = 0; i < v.Length; i++) {
                var r = source[i];
                if (swap) r = r.SwapComponents();
                v[i] = location + size.MultiplyComponents(r);
            }
            return v;
        }

        public static void DrawChevron(IDrawingContext context, Rectangle2D bounds,
            double cornerRadius, double absoluteArrowDisplacement,
            ChevronSideKind leftSideKind, ChevronSideKind rightSideKind,
            Direction direction,
            FillPattern fill, Pen pen)
        {
            // Same upper limit as AbsoluteCornerRadius, with no lower bound here.
            var cr = MathUtilities.Min(cornerRadius, bounds.Width / 2, bounds.Height / 2);
            var displ = absoluteArrowDisplacement;
            // Stepped-arrow profile in unit space running from (0,0) to (1,0), with a stem between
            // x 0.4 and 0.6 and a head peaking at (0.5, 1). The Complex kinds place it in a box
            // 2·displ deep that starts displ behind the edge, so the peak lands displ beyond it,
            // where the simple arrow's tip or notch sits.
            var cpA = new Vector2D[]
            {
                new Vector2D(0, 0),
                new Vector2D(0.4, 0),
                new Vector2D(0.4, 0.5),
                new Vector2D(0.3, 0.5),
                new Vector2D(0.5, 1.0),
                new Vector2D(0.7, 0.5),
                new Vector2D(0.6, 0.5),
                new Vector2D(0.6, 0),
                new Vector2D(1, 0),
            };
            if (direction == Direction.Right)
            {
                {
                    // The path starts at the top centre. It runs down the right side, across to
                    // the bottom centre, then up the left side.
                    var geometry = new DrawingPathGeometry(bounds.TopCenter, true, true);
                    switch (rightSideKind)
                    {
                        // A kind not listed adds no points, so the outline goes straight on to the
                        // next segment.
                        default:
                            break;
                        case ChevronSideKind.Plain:
                            geometry.AddPolyLine(bounds.TopRight, bounds.BottomRight);
                            break;
                        case ChevronSideKind.Round:
                            // Stops cr short of the corner and bends round it with a quadratic
                            // curve whose control point is the corner; with cr 10 the curve runs
                            // from 10 before the corner to 10 down the next edge.
                            geometry.AddLine(bounds.TopRight - new Vector2D(cr, 0));
                            geometry.AddQuadraticBezier(bounds.TopRight, bounds.TopRight + new Vector2D(0, cr));
                            geometry.AddLine(bounds.BottomRight - new Vector2D(0, cr));
                            geometry.AddQuadraticBezier(bounds.BottomRight, bounds.BottomRight - new Vector2D(cr, 0));
                            break;
                        case ChevronSideKind.RightArrow:
                            // Outer corners are pulled in by displ and the centre pushed out by
                            // displ, giving a point 2·displ deep.
                            geometry.AddPolyLine(bounds.TopRight - new Vector2D(displ, 0), bounds.RightCenter + new Vector2D(displ, 0), bounds.BottomRight - new Vector2D(displ, 0));
                            break;
                        case ChevronSideKind.ComplexRightArrow:
                            // Swapped profile in a box 2·displ wide from right - displ, spanning
                            // the full height. With right 200, displ 20, top 0 and height 100 it
                            // goes from (180, 0) to a stem from y 40 to 60 at x 180 to 200, then a
                            // head from y 30 to 70 peaking at (220, 50), and ends at (180, 100).
                            geometry.AddPolyLine(ApplyRelPosition(cpA, bounds.TopRight - new Vector2D(displ, 0), new Vector2D(2 * displ, bounds.Height), true));
                            break;
                        case ChevronSideKind.LeftArrow:
                            // Mirror of RightArrow: corners pushed out by displ and the centre
                            // pulled in, forming a notch.
                            geometry.AddPolyLine(bounds.TopRight + new Vector2D(displ, 0), bounds.RightCenter - new Vector2D(displ, 0), bounds.BottomRight + new Vector2D(displ, 0));
                            break;
                        case ChevronSideKind.ComplexLeftArrow:
                            // The negative width mirrors the profile so its peak lands displ
                            // inside the right edge.
                            geometry.AddPolyLine(ApplyRelPosition(cpA, bounds.TopRight + new Vector2D(displ, 0), new Vector2D(-2 * displ, bounds.Height), true));
                            break;
                    }
                    geometry.AddLine(bounds.BottomCenter);
                    // The left side is traced bottom to top, so each case walks the mirror of its
                    // right-side counterpart in reverse order.
                    switch (leftSideKind)
                    {
                        default:
                            break;
                        case ChevronSideKind.Plain:
                            geometry.AddPolyLine(bounds.BottomLeft, bounds.TopLeft);
                            break;
                        case ChevronSideKind.Round:
                            geometry.AddLine(bounds.BottomLeft + new Vector2D(cr, 0));
                            geometry.AddQuadraticBezier(bounds.BottomLeft, bounds.BottomLeft - new Vector2D(0, cr));
                            geometry.AddLine(bounds.TopLeft + new Vector2D(0, cr));
                            geometry.AddQuadraticBezier(bounds.TopLeft, bounds.TopLeft + new Vector2D(cr, 0));
                            break;
                        case ChevronSideKind.RightArrow:
                            geometry.AddPolyLine(
                                bounds.BottomLeft - new Vector2D(displ, 0),
                                bounds.LeftCenter + new Vector2D(displ, 0),
                                bounds.TopLeft - new Vector2D(displ, 0));
                            break;
                        case ChevronSideKind.ComplexRightArrow:
                            // The negative height walks the profile upward from the bottom, and
                            // the peak lands displ inside the left edge, matching the RightArrow
                            // notch.
                            geometry.AddPolyLine(ApplyRelPosition(cpA, bounds.BottomLeft - new Vector2D(displ, 0), new Vector2D(2 * displ, -bounds.Height), true));
                            break;
                        case ChevronSideKind.LeftArrow:
                            geometry.AddPolyLine(
                                bounds.BottomLeft + new Vector2D(displ, 0),
                                bounds.LeftCenter - new Vector2D(displ, 0),
                                bounds.TopLeft + new Vector2D(displ, 0));
                            break;
                        case ChevronSideKind.ComplexLeftArrow:
                            geometry.AddPolyLine(ApplyRelPosition(cpA, bounds.BottomLeft + new Vector2D(displ, 0), new Vector2D(-2 * displ, -bounds.Height), true));
                            break;
                    }
                    context.DrawGeometry(geometry, fill, pen);
                }
            }
            else
            {
                {
                    // Here the path starts at the right centre. The right-side kind shapes the
                    // bottom edge from right to left and the left-side kind the top edge from left
                    // to right, with offsets along Y and the profile unswapped. As above, an
                    // unlisted kind adds no points.
                    var geometry = new DrawingPathGeometry(bounds.RightCenter, true, true);
                    switch (rightSideKind)
                    {
                        case ChevronSideKind.Plain:
                            geometry.AddPolyLine(bounds.BottomRight, bounds.BottomLeft);
                            break;
                        case ChevronSideKind.Round:
                            geometry.AddLine(bounds.BottomRight - new Vector2D(0, cr));
                            geometry.AddQuadraticBezier(bounds.BottomRight, bounds.BottomRight - new Vector2D(cr, 0));
                            geometry.AddLine(bounds.BottomLeft + new Vector2D(cr, 0));
                            geometry.AddQuadraticBezier(bounds.BottomLeft, bounds.BottomLeft - new Vector2D(0, cr));
                            break;
                        case ChevronSideKind.RightArrow:
                            geometry.AddPolyLine(
                                bounds.BottomRight - new Vector2D(0, displ),
                                bounds.BottomCenter + new Vector2D(0, displ),
                                bounds.BottomLeft - new Vector2D(0, displ));
                            break;
                        case ChevronSideKind.ComplexRightArrow:
                            // The negative width runs the profile right to left, and the peak sits
                            // displ past the bottom edge, like RightArrow's tip at BottomCenter +
                            // displ.
                            geometry.AddPolyLine(ApplyRelPosition(cpA, bounds.BottomRight - new Vector2D(0, displ), new Vector2D(-bounds.Width, 2 * displ), false));
                            break;
                        case ChevronSideKind.LeftArrow:
                            geometry.AddPolyLine(
                                bounds.BottomRight + new Vector2D(0, displ),
                                bounds.BottomCenter - new Vector2D(0, displ),
                                bounds.BottomLeft + new Vector2D(0, displ));
                            break;
                        case ChevronSideKind.ComplexLeftArrow:
                            geometry.AddPolyLine(ApplyRelPosition(cpA, bounds.BottomRight + new Vector2D(0, displ), new Vector2D(-bounds.Width, -2 * displ), false));
                            break;
                    }
                    geometry.AddLine(bounds.LeftCenter);
                    switch (leftSideKind)
                    {
                        case ChevronSideKind.Plain:
                            geometry.AddPolyLine(bounds.TopLeft, bounds.TopRight);
                            break;
                        case ChevronSideKind.Round:
                            geometry.AddLine(bounds.TopLeft + new Vector2D(0, cr));
                            geometry.AddQuadraticBezier(bounds.TopLeft, bounds.TopLeft + new Vector2D(cr, 0));
                            geometry.AddLine(bounds.TopRight - new Vector2D(cr, 0));
                            geometry.AddQuadraticBezier(bounds.TopRight, bounds.TopRight + new Vector2D(0, cr));
                            break;
                        case ChevronSideKind.RightArrow:
                            geometry.AddPolyLine(
                                bounds.TopLeft - new Vector2D(0, displ),
                                bounds.TopCenter + new Vector2D(0, displ),
                                bounds.TopRight - new Vector2D(0, displ));
                            break;
                        case ChevronSideKind.ComplexRightArrow:
                            geometry.AddPolyLine(ApplyRelPosition(cpA, bounds.TopLeft - new Vector2D(0, displ), new Vector2D(bounds.Width, 2 * displ), false));
                            break;
                        case ChevronSideKind.LeftArrow:
                            geometry.AddPolyLine(
                                bounds.TopLeft + new Vector2D(0, displ),
                                bounds.TopCenter - new Vector2D(0, displ),
                                bounds.TopRight + new Vector2D(0, displ));
                            break;
                        case ChevronSideKind.ComplexLeftArrow:
                            geometry.AddPolyLine(ApplyRelPosition(cpA, bounds.TopLeft + new Vector2D(0, displ), new Vector2D(bounds.Width, -2 * displ), false));
                            break;
                    }
                    context.DrawGeometry(geometry, fill, pen);
                }
            }
        }

        protected override void RegisterPorts()
        {
            // The branch is picked from ChevronDirection when this runs, while each port's lambda
            // recomputes the text bounds from the current Size, displacement and side kinds
            // whenever it is called. Ports sit on the text box rather than the outline, so with a
            // notched left end the left port lies displ inside the edge.
            base.RegisterPorts();
            if (this.ChevronDirection == Direction.Right)
            {
                this.RegisterPort(
                    "left",
                    () => CalcTextBounds(new Rectangle2D(Vector2D.Empty, this.Size), this.AbsoluteArrowDisplacement, this.LeftSideKind, this.RightSideKind, this.ChevronDirection).LeftCenter,
                    180.0);
                this.RegisterPort(
                    "right",
                    () => CalcTextBounds(new Rectangle2D(Vector2D.Empty, this.Size), this.AbsoluteArrowDisplacement, this.LeftSideKind, this.RightSideKind, this.ChevronDirection).RightCenter,
                    0.0);
            }
            else
            {
                this.RegisterPort(
                   "top",
                   () => CalcTextBounds(new Rectangle2D(Vector2D.Empty, this.Size), this.AbsoluteArrowDisplacement, this.LeftSideKind, this.RightSideKind, this.ChevronDirection).TopCenter,
                   270);
                this.RegisterPort(
                    "bottom",
                    () => CalcTextBounds(new Rectangle2D(Vector2D.Empty, this.Size), this.AbsoluteArrowDisplacement, this.LeftSideKind, this.RightSideKind, this.ChevronDirection).BottomCenter,
                    90.0);
            }
        }
    }
}
