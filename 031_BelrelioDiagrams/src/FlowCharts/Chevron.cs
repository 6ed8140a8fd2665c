/*
 * Defines a chevron text block whose outline runs along a main direction and whose two ends can
 * each be plain, rounded, a simple arrow or a stemmed arrow pointing either way. The arrow depth
 * is stored as a fraction of the extent across the direction. AbsoluteArrowDisplacement turns that
 * fraction into a length, which DrawContent, TextBounds and the registered ports all read.
 * CalcTextBounds shifts the text rectangle by that depth according to the side kinds, and both
 * DefaultTextMargins and the port positions are derived from it, so text and connections follow
 * the arrow points.
 */
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Stored under the class name given in the attribute. CornerRadius is the member that backs
    /// ISupportCornerRounding.
    /// </summary>
    [StoredClass("Chevrons.Chevron")]
    public class Chevron : TextBlockBase, ISupportCornerRounding
    {
        #region Direction properties
        /// <summary>
        /// Main direction, which defaults to Horizontal. In Horizontal mode the left and right
        /// sides are the left and right edges. In the other mode, DrawChevron treats the bottom
        /// edge as the right side and the top edge as the left side.
        /// </summary>
        public static readonly AutomatedPropertyKey ChevronDirectionPropertyKey = new AutomatedPropertyKey(Direction.Horizontal);
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [UpdatesLayout]
        public Direction ChevronDirection
        {
            get => (Direction)GetValue(ChevronDirectionPropertyKey);
            set => SetValue(ChevronDirectionPropertyKey, value);
        }
        /// <summary>
        /// The direction across the chevron. Its extent in Size scales the arrow depth.
        /// </summary>
        public Direction ChevronDirectionPer => Vector2D.PerpendicularDirection(ChevronDirection);
        #endregion
        #region Side properties
        /// <summary>
        /// Both sides default to RightArrow, so a new chevron is notched on the left and pointed on
        /// the right.
        /// </summary>
        public static readonly AutomatedPropertyKey LeftSideKindPropertyKey = new AutomatedPropertyKey(ChevronSideKind.RightArrow);
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [UpdatesLayout]
        public ChevronSideKind LeftSideKind
        {
            get => (ChevronSideKind)GetValue(LeftSideKindPropertyKey);
            set => SetValue(LeftSideKindPropertyKey, value);
        }
        public static readonly AutomatedPropertyKey RightSideKindPropertyKey = new AutomatedPropertyKey(ChevronSideKind.RightArrow);
        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        [UpdatesLayout]
        public ChevronSideKind RightSideKind
        {
            get => (ChevronSideKind)GetValue(RightSideKindPropertyKey);
            set => SetValue(RightSideKindPropertyKey, value);
        }
        #endregion
        #region Arrow properties
        /// <summary>
        /// The default of 0.2 is a fraction of the extent across the direction, not a length;
        /// AbsoluteArrowDisplacement converts it.
        /// </summary>
        public static readonly AutomatedPropertyKey ArrowDisplacementPropertyKey = new AutomatedPropertyKey();
        // Смещение вершины наконечника стрелки
        [AutomatedProperty(IsNotNull = true, DefaultValue = 0.2)]
        [UpdatesVisuals]
        [UpdatesLayout]
        public double ArrowDisplacement
        {
            get => (double)GetValue(ArrowDisplacementPropertyKey);
            set => SetValue(ArrowDisplacementPropertyKey, value);
        }
        // Относительная величина отступа стрелки
        public double RelativeArrowDisplacement
        {
            // Negative stored values read as zero, and negative assignments are stored as zero.
            get => Math.Max(ArrowDisplacement, 0.0);
            set => ArrowDisplacement = Math.Max(value, 0.0);
        }
        // Абсолютная величина отступа стрелки
        public double AbsoluteArrowDisplacement
        {
            // The fraction times the extent across, capped at half the extent along. Example:
            // along 200, across 50 and fraction 0.2 give min(100, 10) = 10.
            get => Math.Min(Size[ChevronDirection] / 2.0, RelativeArrowDisplacement * Size[ChevronDirectionPer]);
            set
            {
                // With a near-zero extent across, the division below would explode, so the
                // assignment is ignored.
                if (Size[ChevronDirectionPer] < 1.0e-9) return;
                // Converts the length back to a fraction, capped so the length never exceeds half
                // the extent along. Example: along 200 and across 50; setting 150 stores min(3, 2)
                // = 2, which reads back as 100.
                RelativeArrowDisplacement = Math.Min(value / Size[ChevronDirectionPer], Size[ChevronDirection] / 2.0 / Size[ChevronDirectionPer]);
            }
        }
        #endregion
        #region Corner rounding
        public static readonly AutomatedPropertyKey CornerRadiusPropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(DefaultValue = 0.0, IsNotNull = true)]
        [UpdatesVisuals]
        [Styled(typeof(ISupportCornerRounding))]
        [IsNotNegative]
        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusPropertyKey);
            set => SetValue(CornerRadiusPropertyKey, value);
        }
        public double AbsoluteCornerRadius
        {
            // Clamped to between zero and half the smaller side; for example, size 200 by 50 caps
            // any radius at 25. The setter stores the clamped value.
            get => MathUtilities.Clamp(CornerRadius, 0.0, Math.Min(Size.X, Size.Y) / 2.0);
            set => CornerRadius = MathUtilities.Clamp(value, 0.0, Math.Min(Size.X, Size.Y) / 2.0);
        }
        #endregion
        #region Implementation
        /// <summary>
        /// True for any of the four arrow kinds, simple or stemmed. Plain and Round are not arrows.
        /// </summary>
        public static bool IsArrow(ChevronSideKind kind)
        {            
            return (kind == ChevronSideKind.RightArrow || 
                    kind == ChevronSideKind.ComplexRightArrow ||
                    kind == ChevronSideKind.LeftArrow ||
                    kind == ChevronSideKind.ComplexLeftArrow);
        }
        /// <summary>
        /// Stemmed and simple forms count alike here and in IsRightArrow, so CalcTextBounds treats
        /// them the same.
        /// </summary>
        public static bool IsLeftArrow(ChevronSideKind kind)
        {
            return (kind == ChevronSideKind.LeftArrow ||
                    kind == ChevronSideKind.ComplexLeftArrow);
        }
        public static bool IsRightArrow(ChevronSideKind kind)
        {
            return (kind == ChevronSideKind.RightArrow || 
                    kind == ChevronSideKind.ComplexRightArrow);
        }
        public static string GetKindCaption(ChevronSideKind chevronSideKind)
        {
            return Enum.GetName(typeof(ChevronSideKind), chevronSideKind);
        }
        /// <summary>
        /// Returns a new list on each call, holding all six side kinds in a fixed order.
        /// </summary>
        public static List<ChevronSideKind> BuildKindList()
        {
            return new List<ChevronSideKind>
            {
                ChevronSideKind.Plain, 
                ChevronSideKind.Round,
                ChevronSideKind.LeftArrow,
                ChevronSideKind.RightArrow,
                ChevronSideKind.ComplexLeftArrow,
                ChevronSideKind.ComplexRightArrow
            };
        }
        /// <summary>
        /// Flips the pointing direction of arrow kinds and keeps their simple or stemmed form.
        /// Plain, Round and any other value come back unchanged.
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
        /// <summary>
        /// Gives the rectangle spanning the tips and notches along the direction. A side kind
        /// pointing right moves that edge forward by the depth, one pointing left moves it back,
        /// and Plain or Round leave it in place. The extent across is untouched. Example: width
        /// 200, depth 10, left RightArrow and right Plain give x from 10 to 200.
        /// </summary>
        public static Rectangle2D CalcTextBounds(Rectangle2D bounds, double absoluteArrowDisplacement, ChevronSideKind leftSideKind, ChevronSideKind rightSideKind, Direction direction)
        {
            var arrowDisplacement = absoluteArrowDisplacement;
            var leftDelta = 0.0;
            var rightDelta = 0.0;
            if (IsRightArrow(leftSideKind))
            {
                leftDelta += arrowDisplacement;
            }
            if (IsLeftArrow(leftSideKind))
            {
                leftDelta -= arrowDisplacement;
            }
            if (IsRightArrow(rightSideKind))
            {
                rightDelta += arrowDisplacement;
            }
            if (IsLeftArrow(rightSideKind))
            {
                rightDelta -= arrowDisplacement;
            }
            // Only the component picked by direction changes. The right edge ends up moved by
            // rightDelta, because the size grows by rightDelta minus the leftDelta added to the
            // location.
            var location = bounds.Location;
            var size = bounds.Size;
            location[direction] += leftDelta;
            size[direction] += rightDelta - leftDelta;
            return new Rectangle2D(location, size);
        }
        /// <summary>
        /// Mirror of CalcTextBounds with the signs reversed, so the edges land on the arrow corners
        /// instead of the tips and notches. Example: width 200, depth 10 and both sides RightArrow
        /// give x from -10 to 190, the outer corner positions that DrawChevron uses.
        /// </summary>
        public static Rectangle2D CalcArrowBounds(Rectangle2D bounds, double absoluteArrowDisplacement, ChevronSideKind leftSideKind, ChevronSideKind rightSideKind, Direction direction)
        {
            var arrowDisplacement = absoluteArrowDisplacement;
            var leftDelta = 0.0;
            var rightDelta = 0.0;
            if (IsRightArrow(leftSideKind))
            {
                leftDelta -= arrowDisplacement;
            }
            if (IsLeftArrow(leftSideKind))
            {
                leftDelta += arrowDisplacement;
            }
            if (IsRightArrow(rightSideKind))
            {
                rightDelta -= arrowDisplacement;
            }
            if (IsLeftArrow(rightSideKind))
            {
                rightDelta += arrowDisplacement;
            }
            var location = bounds.Location;
            var size = bounds.Size;
            location[direction] += leftDelta;
            size[direction] += rightDelta - leftDelta;
            return new Rectangle2D(location, size);
        }
        /// <summary>
        /// Text rectangle in the unit's own coordinates, starting at Vector2D.Empty, the same
        /// origin DrawContent draws from.
        /// </summary>
        public Rectangle2D TextBounds => CalcTextBounds(new Rectangle2D(Vector2D.Empty, Size), AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, ChevronDirection);
        #endregion
        #region TextBlockBase
        /// <summary>
        /// Each margin is the gap between the unit rectangle and TextBounds, plus 4. Example: width
        /// 200, depth 10, left RightArrow and right Plain give a left margin of 10 + 4 = 14, a
        /// right margin of 0 + 4 = 4, and 4 at top and bottom.
        /// </summary>
        public override Margins DefaultTextMargins
        {
            get
            {
                var innerBounds = new Rectangle2D(Vector2D.Empty, Size);
                var textBounds = TextBounds;
                return new Margins(textBounds.Left - innerBounds.Left + 4.0,
                                    innerBounds.Right - textBounds.Right + 4.0,
                                    textBounds.Top - innerBounds.Top + 4.0, 
                                    innerBounds.Bottom - textBounds.Bottom + 4.0);
            }
        }

        /// <summary>
        /// Draws in local coordinates with the stored CornerRadius. DrawChevron itself caps the
        /// radius at half the width and half the height.
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
            DrawChevron(context, new Rectangle2D(Vector2D.Empty, Size), CornerRadius, AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, ChevronDirection, Fill, this.GetPen());
        }

        /// <summary>
        /// Maps points given as fractions of a unit box into a real box. Each point, swapped to (y,
        /// x) when requested, is multiplied component by component by size and then offset by
        /// location. Negative size components mirror the shape; this is how stemmed arrows are
        /// flipped and traced in reverse.
        /// </summary>
        private static Vector2D[] ApplyRelPosition(Vector2D[] source, Vector2D location, Vector2D size, bool swap)
        {
            var points = new Vector2D[source.Length];
            for (var i = 0; i < points.Length; ++i)
            {
                var relPos = source[i];
                if (swap) relPos = relPos.SwapComponents();
                points[i] = location + size.MultiplyComponents(relPos);
            }
            return points;
        }

        /// <summary>
        /// Traces the outline as one path. In Horizontal mode it runs from the top center down the
        /// right side to the bottom center, then up the left side. Otherwise it runs from the right
        /// center leftward along the bottom (the right side) to the left center, then rightward
        /// along the top (the left side). Arrow corners and tips reach up to the depth outside the
        /// bounds.
        /// </summary>
        public static void DrawChevron(IDrawingContext context, Rectangle2D bounds, double cornerRadius, double absoluteArrowDisplacement, ChevronSideKind leftSideKind, ChevronSideKind rightSideKind, Direction direction, FillPattern fill, Pen pen)
        {
            // Example: radius 40 on a 200 by 50 box is cut to 25.
            var radius = MathUtilities.Min(cornerRadius, bounds.Width / 2.0, bounds.Height / 2.0);
            var arrowDisplacement = absoluteArrowDisplacement;
            // Unit outline of the stemmed arrow, with x across the arrow and y along its point.
            // The stem runs from 0.4 to 0.6, the shoulders sit at 0.3 and 0.7, and the tip is at
            // (0.5, 1). ApplyRelPosition scales it into a box twice the depth deep, centred on the
            // edge, so the tip ends up one depth past the edge.
            var arrowPoints = new []
            {
                new Vector2D(0.0, 0.0),
                new Vector2D(0.4, 0.0),
                new Vector2D(0.4, 0.5),
                new Vector2D(0.3, 0.5),
                new Vector2D(0.5, 1.0),
                new Vector2D(0.7, 0.5),
                new Vector2D(0.6, 0.5),
                new Vector2D(0.6, 0.0),
                new Vector2D(1.0, 0.0)
            };
            DrawingPathGeometry geometry;
            if (direction == Direction.Horizontal)
            {
                geometry = new DrawingPathGeometry(bounds.TopCenter, true, true);
                switch (rightSideKind)
                {
                    case ChevronSideKind.Plain:
                        geometry.AddPolyLine(bounds.TopRight, bounds.BottomRight);
                        break;
                    case ChevronSideKind.Round:
                        // Rounded corner: a straight line stops one radius short of the corner,
                        // then a quadratic curve, with the corner as its control point, ends one
                        // radius along the next edge.
                        geometry.AddLine(bounds.TopRight - new Vector2D(radius, 0.0));
                        geometry.AddQuadraticBezier(bounds.TopRight, bounds.TopRight + new Vector2D(0.0, radius));
                        geometry.AddLine(bounds.BottomRight - new Vector2D(0.0, radius));
                        geometry.AddQuadraticBezier(bounds.BottomRight, bounds.BottomRight - new Vector2D(radius, 0.0));
                        break;
                    case ChevronSideKind.RightArrow:
                        // The corners are pulled in by the depth and the midpoint is pushed out by
                        // it, giving a tip past the right edge.
                        geometry.AddPolyLine(bounds.TopRight - new Vector2D(arrowDisplacement, 0.0), bounds.RightCenter + new Vector2D(arrowDisplacement, 0.0), bounds.BottomRight - new Vector2D(arrowDisplacement, 0.0));
                        break;
                    case ChevronSideKind.ComplexRightArrow:
                        // Swapping turns the unit points so the arrow's point axis runs along x.
                        // Example: depth 10 and right edge 200 put the stem at x 190 and the tip
                        // at x 210, at mid-height.
                        geometry.AddPolyLine(ApplyRelPosition(arrowPoints, bounds.TopRight - new Vector2D(arrowDisplacement, 0.0),
                            new Vector2D(2.0 * arrowDisplacement, bounds.Height), true));
                        break;
                    case ChevronSideKind.LeftArrow:
                        // The corners are pushed out and the midpoint is pulled in, so the right
                        // edge is notched.
                        geometry.AddPolyLine(bounds.TopRight + new Vector2D(arrowDisplacement, 0.0), bounds.RightCenter - new Vector2D(arrowDisplacement, 0.0), bounds.BottomRight + new Vector2D(arrowDisplacement, 0.0));
                        break;
                    case ChevronSideKind.ComplexLeftArrow:
                        // The negative width mirrors the stemmed arrow so its tip points inward.
                        geometry.AddPolyLine(ApplyRelPosition(arrowPoints, bounds.TopRight + new Vector2D(arrowDisplacement, 0.0),
                            new Vector2D(-2.0 * arrowDisplacement, bounds.Height), true));
                        break;
                }
                // Joins the end of the right side to the bottom center, where the left side
                // begins.
                geometry.AddLine(bounds.BottomCenter);
                switch (leftSideKind)
                {
                    case ChevronSideKind.Plain:
                        geometry.AddPolyLine(bounds.BottomLeft, bounds.TopLeft);
                        break;
                    case ChevronSideKind.Round:
                        geometry.AddLine(bounds.BottomLeft + new Vector2D(radius, 0.0));
                        geometry.AddQuadraticBezier(bounds.BottomLeft, bounds.BottomLeft - new Vector2D(0.0, radius));
                        geometry.AddLine(bounds.TopLeft + new Vector2D(0.0, radius));
                        geometry.AddQuadraticBezier(bounds.TopLeft, bounds.TopLeft + new Vector2D(radius, 0.0));
                        break;
                    case ChevronSideKind.RightArrow:
                        // On the left edge, a right-pointing arrow is a notch: the corners stick
                        // out by the depth and the midpoint sits one depth inside.
                        geometry.AddPolyLine(bounds.BottomLeft - new Vector2D(arrowDisplacement, 0.0), bounds.LeftCenter + new Vector2D(arrowDisplacement, 0.0), bounds.TopLeft - new Vector2D(arrowDisplacement, 0.0));
                        break;
                    case ChevronSideKind.ComplexRightArrow:
                        // The negative height traces the stemmed arrow from bottom to top, so the
                        // path keeps going around in the same direction.
                        geometry.AddPolyLine(ApplyRelPosition(arrowPoints, bounds.BottomLeft - new Vector2D(arrowDisplacement, 0.0),
                            new Vector2D(2.0 * arrowDisplacement, -bounds.Height), true));
                        break;
                    case ChevronSideKind.LeftArrow:
                        geometry.AddPolyLine(bounds.BottomLeft + new Vector2D(arrowDisplacement, 0.0), bounds.LeftCenter - new Vector2D(arrowDisplacement, 0.0), bounds.TopLeft + new Vector2D(arrowDisplacement, 0.0));
                        break;
                    case ChevronSideKind.ComplexLeftArrow:
                        geometry.AddPolyLine(ApplyRelPosition(arrowPoints, bounds.BottomLeft + new Vector2D(arrowDisplacement, 0.0),
                            new Vector2D(-2.0 * arrowDisplacement, -bounds.Height), true));
                        break;
                }
            }
            else
            {
                // Vertical mode starts at the right center; the right and left side kinds are
                // drawn along the bottom and top edges.
                geometry = new DrawingPathGeometry(bounds.RightCenter, true, true);
                switch (rightSideKind)
                {
                    case ChevronSideKind.Plain:
                        geometry.AddPolyLine(bounds.BottomRight, bounds.BottomLeft);
                        break;
                    case ChevronSideKind.Round:
                        geometry.AddLine(bounds.BottomRight - new Vector2D(0.0, radius));
                        geometry.AddQuadraticBezier(bounds.BottomRight, bounds.BottomRight - new Vector2D(radius, 0.0));
                        geometry.AddLine(bounds.BottomLeft + new Vector2D(radius, 0.0));
                        geometry.AddQuadraticBezier(bounds.BottomLeft, bounds.BottomLeft - new Vector2D(0.0, radius));
                        break;
                    case ChevronSideKind.RightArrow:
                        geometry.AddPolyLine(bounds.BottomRight - new Vector2D(0.0, arrowDisplacement), bounds.BottomCenter + new Vector2D(0.0, arrowDisplacement), bounds.BottomLeft - new Vector2D(0.0, arrowDisplacement));
                        break;
                    case ChevronSideKind.ComplexRightArrow:
                        // Swap is off here: the negative width runs the unit x from right to left,
                        // and the point axis runs down. The tip lands one depth below the bottom
                        // edge, at mid-width.
                        geometry.AddPolyLine(ApplyRelPosition(arrowPoints, bounds.BottomRight - new Vector2D(0.0, arrowDisplacement), new Vector2D(-bounds.Width, 2.0 * arrowDisplacement), false));
                        break;
                    case ChevronSideKind.LeftArrow:
                        geometry.AddPolyLine(bounds.BottomRight + new Vector2D(0.0, arrowDisplacement), bounds.BottomCenter - new Vector2D(0.0, arrowDisplacement), bounds.BottomLeft + new Vector2D(0.0, arrowDisplacement));
                        break;
                    case ChevronSideKind.ComplexLeftArrow:
                        geometry.AddPolyLine(ApplyRelPosition(arrowPoints, bounds.BottomRight + new Vector2D(0.0, arrowDisplacement), new Vector2D(-bounds.Width, -2.0 * arrowDisplacement), false));
                        break;
                }
                // Joins the end of the bottom side to the left center, where the top side begins.
                geometry.AddLine(bounds.LeftCenter);
                switch (leftSideKind)
                {
                    case ChevronSideKind.Plain:
                        geometry.AddPolyLine(bounds.TopLeft, bounds.TopRight);
                        break;
                    case ChevronSideKind.Round:
                        geometry.AddLine(bounds.TopLeft + new Vector2D(0.0, radius));
                        geometry.AddQuadraticBezier(bounds.TopLeft, bounds.TopLeft + new Vector2D(radius, 0.0));
                        geometry.AddLine(bounds.TopRight - new Vector2D(radius, 0.0));
                        geometry.AddQuadraticBezier(bounds.TopRight, bounds.TopRight + new Vector2D(0.0, radius));
                        break;
                    case ChevronSideKind.RightArrow:
                        geometry.AddPolyLine(bounds.TopLeft - new Vector2D(0.0, arrowDisplacement), bounds.TopCenter + new Vector2D(0.0, arrowDisplacement), bounds.TopRight - new Vector2D(0.0, arrowDisplacement));
                        break;
                    case ChevronSideKind.ComplexRightArrow:
                        geometry.AddPolyLine(ApplyRelPosition(arrowPoints, bounds.TopLeft - new Vector2D(0.0, arrowDisplacement), new Vector2D(bounds.Width, 2.0 * arrowDisplacement), false));
                        break;
                    case ChevronSideKind.LeftArrow:
                        geometry.AddPolyLine(bounds.TopLeft + new Vector2D(0.0, arrowDisplacement), bounds.TopCenter - new Vector2D(0.0, arrowDisplacement), bounds.TopRight + new Vector2D(0.0, arrowDisplacement));
                        break;
                    case ChevronSideKind.ComplexLeftArrow:
                        geometry.AddPolyLine(ApplyRelPosition(arrowPoints, bounds.TopLeft + new Vector2D(0.0, arrowDisplacement), new Vector2D(bounds.Width, -2.0 * arrowDisplacement), false));
                        break;
                }
            }
            // Fills and strokes the finished outline in one call with the fill and pen passed in
            // by the caller.
            context.DrawGeometry(geometry, fill, pen);
        }
        #endregion
        #region DiagramUnit overriding
        /// <summary>
        /// After the base ports are registered, adds two ports at the ends of the text rectangle
        /// along the direction, with angles 180 and 0 for left and right or 270 and 90 for top and
        /// bottom. Each position is a lambda evaluated when called, so it follows the current size,
        /// depth and side kinds.
        /// </summary>
        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // This override adds ports only at the two ends along the direction, none on the sides
            // across it.
            if (ChevronDirection == Direction.Horizontal)
            {
                RegisterPort(leftPortName, () => CalcTextBounds(new Rectangle2D(Vector2D.Empty, Size), AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, ChevronDirection).LeftCenter, 180);
                RegisterPort(rightPortName, () => CalcTextBounds(new Rectangle2D(Vector2D.Empty, Size), AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, ChevronDirection).RightCenter, 0);
            }
            else
            {
                RegisterPort(topPortName, () => CalcTextBounds(new Rectangle2D(Vector2D.Empty, Size), AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, ChevronDirection).TopCenter, 270);
                RegisterPort(bottomPortName, () => CalcTextBounds(new Rectangle2D(Vector2D.Empty, Size), AbsoluteArrowDisplacement, LeftSideKind, RightSideKind, ChevronDirection).BottomCenter, 90);
            }
        }
        #endregion
    }
}
