/*
 * Draws wireframe mockups of a scroll bar, a slider, a splitter, an on/off switch, a tab control
 * and a window, each through its own DrawContent override on an IDrawingContext. The scroll bar
 * and the slider share MockupScrollBase, which stores a Position value and turns it into a
 * fraction along the Orientation axis and into a ControlPoint. The scroll bar narrows that
 * fraction so its thumb stays clear of the end arrows. The tab control reads its tabs from
 * comma-separated Text, fits as many as the size allows, and places them by the text alignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Mockup.Scroll")]
    public class MockupScrollBar : MockupScrollBase
    {
        /// <summary>
        /// Fixed cross size of the bar; arrows, track and thumb are all measured from it.
        /// </summary>
        protected double Thickness => 15;

        /// <summary>
        /// An arrow box is at most Thickness long and at most a quarter of the bar's length, so a
        /// 40-long bar gets 10-long arrows.
        /// </summary>
        protected double ArrowSize => Math.Min(Thickness, Size[Orientation]/4);

        /// <summary>
        /// Thumb length, at most twice Thickness and at most 30% of the length: a 200-long bar gets
        /// 30, a 50-long bar gets 15.
        /// </summary>
        protected double ScrollSize => Math.Min(Thickness*2, Size[Orientation]*0.3);

        /// <summary>
        /// Fraction of the length at each end that the thumb's centre may not enter, so the thumb
        /// never overlaps an arrow. For length 200, (15 + 15) / 200 = 0.15, giving a range of 0.15
        /// to 0.85. A zero length gives 0 instead of dividing by zero, and the 0.5 cap keeps the
        /// lower bound from passing the upper.
        /// </summary>
        protected double RelativeControlIndent =>
            Size[Orientation] < 1e-9
                ? 0
                : Math.Min(0.5, (ArrowSize + ScrollSize/2)/Size[Orientation]);

        public override double RelativePosition
        {
            // The getter clamps the stored Position without writing it back. The setter stores the
            // clamped value, and the base setter then clamps it once more to 0..1.
            get => MathUtilities.Clamp(Position, RelativeControlIndent, 1 - RelativeControlIndent);
            set => base.RelativePosition = MathUtilities.Clamp(value, RelativeControlIndent, 1 - RelativeControlIndent);
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // Track under everything else, full length and full Thickness, filled with ForeFill.
            this.DrawRectangle(context, GetPoint(0, -Thickness/2, 0), new Vector2D(Orientation, Size[Orientation], Thickness), ForeFill, 0);
            // The start arrow points backwards (sign -1). The end arrow box starts ArrowSize
            // before the far end, so both boxes sit inside the bar.
            DrawArrow(context, GetPoint(0, -Thickness/2, 0), new Vector2D(Orientation, ArrowSize, Thickness), -1);
            DrawArrow(context, GetPoint(1, -Thickness/2, -ArrowSize), new Vector2D(Orientation, ArrowSize, Thickness), +1);
            DrawScroll(context);
        }

        /// <summary>
        /// Draws a separator line across the arrow box on the side that faces the middle of the
        /// bar, then a filled triangle. Its tip lies 0.3·ArrowSize towards the sign's direction,
        /// and its base lies 0.3·ArrowSize the other way, 0.7·Thickness wide. Multiplying the
        /// offsets by sign mirrors both parts for the start arrow.
        /// </summary>
        private void DrawArrow(IDrawingContext context, Vector2D location, Vector2D size, int sign)
        {
            var aCenter = location + size/2;
            this.DrawLine(context, aCenter + new Vector2D(Orientation, -size[Orientation]/2, size[Orientation2]/2)*sign, aCenter + new Vector2D(Orientation, -size[Orientation]/2, -size[Orientation2]/2)*sign);
            Vector2D[] aPoints = {aCenter + new Vector2D(Orientation, ArrowSize*0.3, 0) * sign, aCenter + new Vector2D(Orientation, -ArrowSize*0.3, Thickness* 0.35) * sign, aCenter + new Vector2D(Orientation, -ArrowSize*0.3, -Thickness*0.35) * sign};
            this.DrawPolygon(context, Fill, aPoints);
        }

        private void DrawScroll(IDrawingContext context)
        {
            // The thumb is centred on the clamped RelativePosition: offset by half its length
            // along the bar and by 0.3·Thickness across it, it is 60% as thick as the track.
            var aLocation = GetPoint(RelativePosition, -Thickness*0.3, -ScrollSize/2);
            var aSize = new Vector2D(Orientation, ScrollSize, Thickness*0.6);
            this.DrawRectangle(context, aLocation, aSize, 0);
        }
    }

    public abstract class MockupScrollBase : MockupLineBase
    {
        /// <summary>
        /// Key under which Position is stored in the automated property system; default 0.35, never
        /// null.
        /// </summary>
        public static readonly AutomatedPropertyKey PositionPropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals][AutomatedProperty(DefaultValue = 0.35D, IsNotNull = true)]
        public double Position
        {
            get { return (double)GetValue(PositionPropertyKey); }
            set { SetValue(PositionPropertyKey, value); }
        }

        /// <summary>
        /// Virtual so that subclasses can narrow the 0..1 range, as the scroll bar does.
        /// </summary>
        public virtual double RelativePosition
        {
            get => MathUtilities.Clamp(Position, 0, 1);
            set => Position = MathUtilities.Clamp(value, 0, 1);
        }

        public virtual Vector2D ControlPoint
        {
            // Lies along the Orientation axis at length × RelativePosition, halfway across the
            // other axis.
            get => new Vector2D(Orientation, Size[Orientation] * RelativePosition, Size[Orientation2]/2);
            set
            {
                // A zero-length shape has no position to map to, so dragging is ignored.
                if (Math.Abs(Size[Orientation]) < 1e-9)
                    return;
                // Converts back to a fraction: on a 200-long shape, a point at 50 sets 0.25, which
                // is then clamped by the RelativePosition setter.
                RelativePosition = value[Orientation] / Size[Orientation];
            }
        }
    }

    [StoredClass("Mockup.Slider")]
    public class MockupSlider : MockupScrollBase
    {
        public MockupSlider()
        {
            StrokeWidth = 2;
        }

        /// <summary>
        /// The knob is at most 15 units and never larger than the shape's cross size.
        /// </summary>
        protected double SliderSize => Math.Min(15, Size[Orientation2]);

        protected override void DrawContent(IDrawingContext context)
        {
            // Draws the rail first, then the knob centred on RelativePosition along it.
            this.DrawLine(context, GetPoint(0, 0, 0), GetPoint(1, 0, 0));
            var aCenter = GetPoint(RelativePosition, 0, 0);
            var aSize = new Vector2D(SliderSize, SliderSize);
            var aLocation = aCenter - aSize/2;
            // A triangle: two corners lie along the Orientation edge of the knob box, and the apex
            // lies halfway along that edge on the opposite side of the box.
            this.DrawPolygon(context, ForeFill, aLocation, aLocation + aSize.MultiplyComponents(new Vector2D(Orientation, 1, 0)), aLocation + aSize.MultiplyComponents(new Vector2D(Orientation, 0.5, 1)));
        }
    }

    [StoredClass("Mockup.Splitter")]
    public class MockupSplitter : MockupLineBase
    {
        /// <summary>
        /// Gap between the two parallel lines of the splitter; the three grip dots are spaced the
        /// same distance apart along the line.
        /// </summary>
        protected double Thickness => 6;

        protected override void DrawContent(IDrawingContext context)
        {
            // Two lines Thickness apart and three small dots at the midpoint and Thickness to
            // either side of it.
            this.DrawLine(context, GetPoint(0, Thickness/2, 0), GetPoint(1, Thickness/2, 0));
            this.DrawLine(context, GetPoint(0, -Thickness/2, 0), GetPoint(1, -Thickness/2, 0));
            this.DrawEllipseByCenter(context, GetPoint(0.5, 0, 0), new Vector2D(Thickness/4, Thickness/4));
            this.DrawEllipseByCenter(context, GetPoint(0.5, 0, Thickness), new Vector2D(Thickness/4, Thickness/4));
            this.DrawEllipseByCenter(context, GetPoint(0.5, 0, -Thickness), new Vector2D(Thickness/4, Thickness/4));
        }
    }

    [StoredClass("Mockup.Switch")]
    public class MockupSwitch : MockupBase
    {
        public static readonly AutomatedPropertyKey IsActivePropertyKey = new AutomatedPropertyKey();

        [UpdatesVisuals][AutomatedProperty(DefaultValue = true, IsNotNull = true)]
        public bool IsActive {
            get { return (bool)GetValue(IsActivePropertyKey); }
            set { SetValue(IsActivePropertyKey, value); }
        }


        /// <summary>
        /// Depth of each rounded end: at most 10 units and at most a quarter of the width.
        /// </summary>
        protected double CornerIndent => Math.Min(10, Size.X / 4);

        public override Margins DefaultTextMargins
        {
            get
            {
                var aResult = base.DefaultTextMargins;
                // Width the text must clear: width 100 gives 30 + 10 = 40. Which Margins slot
                // receives it depends on IsActive.
                var aIndent = Size.X*BorderFactor + CornerIndent;
                if (IsActive)
                    aResult += new Margins(0, aIndent, 0, 0);
                else
                    aResult += new Margins(aIndent, 0, 0, 0);
                return aResult;
            }
        }

        private double BorderFactor => 0.3;

        protected override void DrawContent(IDrawingContext context)
        {
            // The outer track runs from CornerIndent to width − CornerIndent, with both ends
            // bulging outward. The knob drawn over it either spans from the left end to 70% of the
            // width with its right end curving inward (active), or spans from 30% of the width to
            // the right end (inactive).
            DrawPrimitive(context, CornerIndent, -1, Size.X - CornerIndent, 1, ForeFill);
            if (IsActive)
                DrawPrimitive(context, CornerIndent, -1, Size.X*(1.0 - BorderFactor), -1, Fill);
            else
                DrawPrimitive(context, Size.X * BorderFactor, 1, Size.X - CornerIndent, 1, BackFill2);
            // The text area is the whole shape shrunk by ActualTextMargins.
            var aArea = ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, Size));
            DrawText(context, GetText(), aArea.Location, aArea.Size);
        }

        /// <summary>
        /// Builds a shape with rounded ends between leftIndent and rightIndent over the full
        /// height. Each sign picks the side towards which that end bulges. Each end is two
        /// quadratic Béziers that meet at mid-height, CornerIndent away from the indent. For
        /// example, leftIndent 10, sign −1 and CornerIndent 10 bulge out to x = 0.
        /// </summary>
        private void DrawPrimitive(IDrawingContext context, double leftIndent, int leftSign, double rightIndent, int rightSign, FillPattern fill)
        {
            var aVertex1 = new Vector2D(leftIndent, 0);
            var aVertex2 = aVertex1 + new Vector2D(CornerIndent, 0)*leftSign;
            var aVertex4 = new Vector2D(leftIndent, Size.Y);
            var aVertex3 = aVertex4 + new Vector2D(CornerIndent, 0)*leftSign;
            var aVertex5 = new Vector2D(rightIndent, Size.Y);
            var aVertex6 = aVertex5 + new Vector2D(CornerIndent, 0)*rightSign;
            var aVertex7 = new Vector2D(rightIndent, 0);
            var aVertex8 = aVertex7 + new Vector2D(CornerIndent, 0)*rightSign;
            var aPath = new DrawingPathGeometry(aVertex1, true, true);
            aPath.AddQuadraticBezier(aVertex2, (aVertex2 + aVertex3)/2);
            aPath.AddQuadraticBezier(aVertex3, aVertex4);
            aPath.AddLine(aVertex5);
            aPath.AddQuadraticBezier(aVertex6, (aVertex6 + aVertex8)/2);
            aPath.AddQuadraticBezier(aVertex8, aVertex7);
            context.DrawGeometry(aPath, fill, this.GetPen());
        }

        /// <summary>
        /// Explicit Text wins; otherwise the label follows IsActive.
        /// </summary>
        protected string GetText()
        {
            if (!string.IsNullOrEmpty(Text))
                return Text;
            if (!IsActive)
                return "Off";
            return "On";
        }
    }

    [StoredClass("Mockup.TabControl")]
    public class MockupTabControl : MockupBase
    {
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Chooses the side that carries the tabs; default Top, never null.
        /// </summary>
        [UpdatesVisuals][AutomatedProperty(DefaultValue = MockupTabControlKind.Top, IsNotNull = true)]
        public MockupTabControlKind Kind {
            get { return (MockupTabControlKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }

        protected char[] GetDelimiters()
        {
            return new[] {','};
        }

        public List<string> GetLabels()
        {
            // Splits Text on commas, drops empty pieces, then trims. "One, !Two,,Three" gives One,
            // !Two and Three. Because trimming comes after the removal, a piece of only spaces
            // survives as an empty label.
            return Text.Split(GetDelimiters(), StringSplitOptions.RemoveEmptyEntries).Select(name => name.Trim()).ToList();
        }

        /// <summary>
        /// Padding on each side of a caption: at most 10 units and at most an eighth of the width
        /// (or of the height, on the next line).
        /// </summary>
        protected double HorizontalCaptionIndent => Math.Min(10, Size.X/8);
        protected double VerticalCaptionIndent => Math.Min(10, Size.Y / 8);

        protected override void DrawContent(IDrawingContext context)
        {
            var aLabels = GetLabels();
            var aCount = aLabels.Count;
            var aFont = this.GetFont();
            switch (Kind)
            {
                case MockupTabControlKind.Top:
                case MockupTabControlKind.Bottom:
                    {
                        // The tab strip is as tall as the tallest label but never taller than the
                        // shape; with no labels it is 0.
                        var aHeight = aLabels.Count > 0 ? Math.Min(aLabels.Max(s => context.MeasureText(s, aFont).Y), Size.Y) : 0;
                        var aTabCount = 0;
                        // The running length starts with two indents of slack. Tabs are added
                        // until the first one that would bring it to the width or beyond; that
                        // label and every label after it are dropped. Width 200, indent 10 and
                        // 60-wide tabs give 20 → 80 → 140, then 200 stops the loop: two tabs,
                        // length 140.
                        var aTabLength = HorizontalCaptionIndent*2;
                        for (var i = 0; i < aCount; i++)
                        {
                            var aTabWidth = context.MeasureText(aLabels[i], aFont).X + 2*HorizontalCaptionIndent;
                            if (aTabLength + aTabWidth >= Size.X)
                                break;
                            aTabCount++;
                            aTabLength += aTabWidth;
                        }
                        double aLeft = 0;
                        switch (TextAlignment)
                        {
                            case TextAlign.Left:
                                aLeft = HorizontalCaptionIndent;
                                break;
                            case TextAlign.Center:
                                // Centred: 10 + (200 − 140) / 2 = 40. An alignment not listed here
                                // leaves 0.
                                aLeft = HorizontalCaptionIndent + (Size.X - aTabLength)/2;
                                break;
                            case TextAlign.Right:
                                aLeft = HorizontalCaptionIndent + (Size.X - aTabLength);
                                break;
                        }
                        // Right edge of the last tab: 40 + 140 − 20 = 160, which is two 60-wide
                        // tabs starting at 40.
                        var aRight = aLeft + aTabLength - 2*HorizontalCaptionIndent;
                        switch (Kind)
                        {
                            case MockupTabControlKind.Top:
                                DrawHorizontalPanel(context, aLeft, aRight, aHeight, aLabels, aTabCount, true);
                                break;
                            case MockupTabControlKind.Bottom:
                                DrawHorizontalPanel(context, aLeft, aRight, aHeight, aLabels, aTabCount, false);
                                break;
                        }
                    }
                    break;
                case MockupTabControlKind.Left:
                case MockupTabControlKind.Right:
                {
                        var aWidth = (aLabels.Count > 0) ? Math.Min(aLabels.Max(s => context.MeasureText(s, aFont).X), Size.X) : 0;
                        // Widens the tab column by up to three indents, only until it reaches a
                        // third of the shape's width. Width 300, label 60 and indent 10 give +30
                        // (column 90); a 90-wide label gives only +10.
                        aWidth += MathUtilities.Clamp(3*HorizontalCaptionIndent, 0, Size.X/3 - aWidth);
                        var aTabCount = 0;
                        var aTabLength = VerticalCaptionIndent*2;
                    for (var i = 0; i < aCount; i++)
                    {
                        var aTabSize = context.MeasureText(aLabels[i], aFont).Y + 2 * VerticalCaptionIndent;
                        if (aTabLength + aTabSize >= Size.Y)
                            break;
                        aTabCount++;
                        aTabLength += aTabSize;
                    }
                    double aTop = 0;
                    switch (VerticalAlignment)
                    {
                        case VAlign.Top:
                            aTop = VerticalCaptionIndent;
                            break;
                        case VAlign.Center:
                            aTop = VerticalCaptionIndent + (Size.Y - aTabLength) / 2;
                            break;
                        case VAlign.Bottom:
                            aTop = VerticalCaptionIndent + (Size.Y - aTabLength);
                            break;
                    }
                    var aBottom = aTop + aTabLength - 2 * VerticalCaptionIndent;
                    switch (Kind)
                    {
                        case MockupTabControlKind.Left:
                            DrawVerticalPanel(context, aTop, aBottom, aWidth, aLabels, aTabCount, true);
                            break;
                        case MockupTabControlKind.Right:
                            DrawVerticalPanel(context, aTop, aBottom, aWidth, aLabels, aTabCount, false);
                            break;
                    }
                }
                break;
            }
        }

        protected void DrawHorizontalPanel(IDrawingContext context, double left, double right, double height, List<string> labels, int count, bool isTop)
        {
            var aFont = this.GetFont();
            // Fills the body beside the strip without a border. The outline is then drawn as an
            // open polyline from the first tab's left edge, around the body, to the last tab's
            // right edge, leaving the gap where the tabs join.
            context.DrawRectangle(new Vector2D(0, isTop ? height : 0), new Vector2D(Size.X, Size.Y - height), 0, ForeFill, Pen.Transparent);
            Vector2D[] aPoints = {new Vector2D(left, height), new Vector2D(0, height), new Vector2D(0, Size.Y), new Vector2D(Size.X, Size.Y), new Vector2D(Size.X, height), new Vector2D(right, height)};
            // For bottom tabs, every point is flipped vertically (y becomes height − y).
            if (!isTop)
                for (var i = 0; i < aPoints.Length; i++)
                    aPoints[i] = new Vector2D(aPoints[i].X, Size.Y - aPoints[i].Y);
            this.DrawPolyLine(context, aPoints);
            var aLeft = left;
            for (var i = 0; i < count; i++)
            {
                // Measures each tab with the same formula as DrawContent, so the tabs fill exactly
                // the gap left in the outline.
                var aWidth = context.MeasureText(labels[i], aFont).X + 2*HorizontalCaptionIndent;
                DrawHorizontalTab(context, new Vector2D(aLeft, isTop ? 0 : Size.Y - height), new Vector2D(aWidth, height), labels[i], isTop);
                aLeft += aWidth;
            } 
        }

        protected void DrawHorizontalTab(IDrawingContext context, Vector2D location, Vector2D size, string text, bool isTop)
        {
            // A label starting with "!" marks the selected tab; the mark is stripped before
            // drawing.
            var aSelected = false;
            if (text.StartsWith("!"))
            {
                text = text.Substring(1).Trim();
                aSelected = true;
            }
            // The corners run bottom-left, top-left, top-right pulled in by one indent, then
            // bottom-right, which gives a slanted right side. Bottom tabs are mirrored about the
            // tab's own centre line.
            Vector2D[] aPoints = {location + size.MultiplyComponents(0, 1), location, location + size.MultiplyComponents(1, 0) - new Vector2D(HorizontalCaptionIndent, 0), location + size};
            if (!isTop)
                for (var i = 0; i < aPoints.Length; i++)
                    aPoints[i] = Mirror(aPoints[i], location + size/2, Direction.Y);
            DrawText(context, aPoints, aSelected, location, size, text);
        }

        private void DrawVerticalPanel(IDrawingContext context, double top, double bottom, double width, List<string> labels, int count, bool isLeft)
        {
            var aFont = this.GetFont();
            // Same scheme as the horizontal panel, turned on its side; Right mirrors every x about
            // the shape's width.
            context.DrawRectangle(new Vector2D(isLeft ? width : 0, 0), new Vector2D(Size.X - width, Size.Y), 0, ForeFill, Pen.Transparent);
            Vector2D[] aPoints = { new Vector2D(width, top), new Vector2D(width, 0), new Vector2D(Size.X, 0), new Vector2D(Size.X, Size.Y), new Vector2D(width, Size.Y), new Vector2D(width, bottom) };
            if (!isLeft)
                for (var i = 0; i < aPoints.Length; i++)
                    aPoints[i] = new Vector2D(Size.X - aPoints[i].X, aPoints[i].Y);
            this.DrawPolyLine(context, aPoints);
            var aTop = top;
            for (var i = 0; i < count; i++)
            {
                var aHeight = context.MeasureText(labels[i], aFont).Y + 2*VerticalCaptionIndent;
                DrawVerticalTab(context, new Vector2D(isLeft ? 0 : Size.X - width, aTop), new Vector2D(width, aHeight), labels[i], isLeft);
                aTop += aHeight;
            } 
        }

        private void DrawVerticalTab(IDrawingContext context, Vector2D location, Vector2D size, string text, bool isLeft)
        {
            // Each tab is shrunk by half an indent at top and bottom, so neighbouring tabs are one
            // indent apart.
            var aHalfIndent = VerticalCaptionIndent/2;
            location += new Vector2D(0, aHalfIndent);
            size -= new Vector2D(0, 2*aHalfIndent);
            var aSelected = false;
            if (text.StartsWith("!"))
            {
                text = text.Substring(1).Trim();
                aSelected = true;
            }
            // An open outline that starts half an indent above the top-right corner, runs around
            // the left side, and ends half an indent below the bottom-right corner. The stubs
            // reach towards the panel border.
            Vector2D[] aPoints = { 
                location + size.MultiplyComponents(1, 0) - new Vector2D(0, VerticalCaptionIndent/2), 
                location + size.MultiplyComponents(1, 0),
                location,
                location + size.MultiplyComponents(0, 1),
                location + size,
                location + size + new Vector2D(0, VerticalCaptionIndent/2)
            };
            if (!isLeft)
                for (var i = 0; i < aPoints.Length; i++)
                    aPoints[i] = Mirror(aPoints[i], location + size/2, Direction.X);
            DrawText(context, aPoints, aSelected, location, size, text);
        }

        private void DrawText(IDrawingContext context, Vector2D[] points, bool selected, Vector2D location, Vector2D size, string text)
        {
            // A selected tab is filled with the body's ForeFill and outlined as an open polyline,
            // so its side facing the panel stays open and the tab merges with the body. Other tabs
            // are filled with Fill and closed with the pen.
            if (selected)
            {
                context.DrawPolygon(points, ForeFill, Pen.Transparent);
                context.DrawPolyline(points, this.GetPen());
            }
            else
                context.DrawPolygon(points, Fill, this.GetPen());
            context.DrawText(text, new Rectangle2D(location, size), VAlign.Center, TextAlign.Center, this.GetFont(), TextFill, FillPattern.Transparent);
        }

        private Vector2D Mirror(Vector2D point, Vector2D center, Direction direction)
        {
            var aResult = point;
            // Reflects one coordinate about the centre: centre 50 and point 30 give 70. The other
            // coordinate is kept.
            aResult[direction] = center[direction] + (center[direction] - aResult[direction]);
            return aResult;
        }
    }

    [StoredClass("Mockup.Window")]
    public class MockupWindow : MockupBase
    {
        public MockupWindow()
        {
            // Window titles default to the top-left.
            VerticalAlignment = VAlign.Top;
            TextAlignment = TextAlign.Left;
        }

        protected override void DrawContent(IDrawingContext context)
        {
            this.DrawRectangle(context, Vector2D.Empty, Size, 0);
            // The title strip is exactly one line of text high. A second line at the same distance
            // from the bottom marks a status strip.
            var aHeight = context.MeasureText(Text, this.GetFont()).Y;
            DrawText(context, Text, Vector2D.Empty, new Vector2D(Size.X, aHeight));
            this.DrawLine(context, new Vector2D(0, aHeight), new Vector2D(Size.X, aHeight));
            this.DrawLine(context, new Vector2D(0, Size.Y - aHeight), new Vector2D(Size.X, Size.Y - aHeight));
        }
    }
}
