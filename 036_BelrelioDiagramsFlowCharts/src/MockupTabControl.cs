/*
 * Draws a mockup tab control from the block's Text. Text is a comma-separated list of captions,
 * and a leading "!" marks a caption's tab as selected. DrawContent measures the captions with a
 * FontAnalyzerProvider, keeps as many leading tabs as fit along the side chosen by Kind, and
 * aligns that strip. DrawHorizontalPanel or DrawVerticalPanel then fills the panel and outlines
 * it, leaving a gap where the strip meets it, and places the tabs one after another. Each tab
 * builds its outline for the top or left case, mirrors it for the opposite side, and hands it to
 * DrawText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Diagrams.AdvancedShapes;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass ("Mockup.TabControl")]
    public class MockupTabControl:MockupBase
    {
        [AutomatedProperty(DefaultValue = MockupTabControlKind.Top, IsNotNull = true)]
        [UpdatesVisuals]
        public MockupTabControlKind Kind
        {
            get { return (MockupTabControlKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }
        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();

        protected char[] GetDelimiters()
        {
            // Only the comma separates captions.
            return new []{','};
        }

        public List<string> GetLabels ()
        {
            // Splits on commas, drops empty pieces and trims the rest. For example, "One,
            // !Two,,Three " gives One, !Two and Three. A piece made only of spaces is kept and
            // becomes an empty label.
            return new List<string>(Text.Split(GetDelimiters(),StringSplitOptions.RemoveEmptyEntries).Select(name=>name.Trim()));
        }

        protected double HorizontalCaptionIndent
        {
            // Caption padding is 10, or an eighth of the width on narrow blocks; a width of 40
            // gives 5.
            get { return Math.Min(10.0,Size.X/8.0); }
        }

        protected double VerticalCaptionIndent
        {
            // The same rule as above, applied to the height.
            get { return Math.Min(10.0,Size.Y/8.0); }
        }

        /// <summary>
        /// Lays out only the tabs that fit, then aligns the strip per TextAlignment (Top/Bottom) or
        /// VerticalAlignment (Left/Right) and draws panel and tabs. With no labels, the largest
        /// caption size counts as zero and only the panel is drawn.
        /// </summary>
        protected override void DrawContent(IDrawingContext context)
        {
            var labels = GetLabels();
            var count = labels.Count;

            var fontAnalyzerService = new FontAnalyzerProvider ();
            var font = this.GetFont();

            switch (Kind)
            {
                case MockupTabControlKind.Top:
                case MockupTabControlKind.Bottom:
                    // The strip height is the tallest caption's height, capped at the block
                    // height.
                    var height = Math.Min(labels.Select(s=>fontAnalyzerService.GetMultilineBlockSize(s,font).Y).DefaultIfEmpty().Max(), Size.Y);

                    // crop counts the leading tabs that fit. dx starts with one indent at each end
                    // and adds each caption's width plus two indents. The loop stops at the first
                    // tab that would reach Size.X, so shorter tabs after it are dropped too.
                    // Example: width 200, indent 10 and captions 50, 60, 40 give dx 90 and then
                    // 170; the third tab would make it 230, so crop is 2.
                    var crop = 0;
                    var dx = HorizontalCaptionIndent*2;
                    for (var i = 0; i < count; i++)
                    {
                        var width = fontAnalyzerService.GetMultilineBlockSize(labels [i], font).X+2*HorizontalCaptionIndent;
                        if (dx + width >= Size.X)
                            break;
                        crop++;
                        dx += width;
                    }
                    double left = 0;
                    // With the example above, Center gives left = 10 + (200-170)/2 = 25. Right
                    // gives 40 and Left gives 10. Any other value leaves left at 0.
                    switch (this.TextAlignment)
                    {
                        case TextAlign.Left:
                            left = HorizontalCaptionIndent;
                            break;
                        case TextAlign.Center:
                            left = HorizontalCaptionIndent+(Size.X-dx)/2;
                            break;
                        case TextAlign.Right:
                            left = HorizontalCaptionIndent+Size.X-dx;
                            break;
                    }

                    // dx holds two indents beyond the tab widths, so right falls where the last
                    // kept tab ends; in the Center example that is 25+70+80 = 175.
                    var right = left + dx - 2*HorizontalCaptionIndent;

                    switch (Kind)
                    {
                        case MockupTabControlKind.Top:
                            DrawHorizontalPanel(context,left,right,height,labels,crop,true);
                            break;
                        case MockupTabControlKind.Bottom:
                            DrawHorizontalPanel(context,left,right,height,labels,crop,false);
                            break;
                    }

                    break;
                case MockupTabControlKind.Left:
                case MockupTabControlKind.Right:
                    // The tab column is the widest caption, capped at Size.X, then widened by up
                    // to three indents without passing a third of the width. Example: width 300,
                    // caption 40 and indent 10 give 40 + Clamp(30, 0, 60) = 70.
                    var width1 = Math.Min(labels.Select(s => fontAnalyzerService.GetMultilineBlockSize(s, font).X).DefaultIfEmpty().Max(), Size.X);
                    width1 += MathUtilities.Clamp(3*HorizontalCaptionIndent,0,Size.X/3-width1);
                    // Fitting works as in the horizontal case, but along Size.Y with caption
                    // heights and VerticalCaptionIndent.
                    var crop1 = 0;
                    var dx1 = VerticalCaptionIndent*2;
                    for (var i = 0; i < count; i++)
                    {
                        var height1 = fontAnalyzerService.GetMultilineBlockSize(labels [i], font).Y+2*VerticalCaptionIndent;
                        if (dx1 + height1 >= Size.Y)
                            break;
                        crop1++;
                        dx1 += height1;
                    }
                    double top = 0;
                    // Alignment here follows VerticalAlignment instead of TextAlignment; top and
                    // bottom play the roles of left and right above.
                    switch (VerticalAlignment)
                    {
                        case VAlign.Top:
                            top = VerticalCaptionIndent;
                            break;
                        case VAlign.Center:
                            top = VerticalCaptionIndent+(Size.Y-dx1)/2;
                            break;
                        case VAlign.Bottom:
                            top = VerticalCaptionIndent+Size.Y-dx1;
                            break;
                    }

                    var bottom = top + dx1 - 2*VerticalCaptionIndent;

                    switch (Kind)
                    {
                        case MockupTabControlKind.Left:
                            DrawVerticalPanel(context, top, bottom, width1, labels, crop1, true);
                            break;
                        case MockupTabControlKind.Right:
                            DrawVerticalPanel(context, top, bottom, width1, labels, crop1, false);
                            break;
                    }

                    break;
            }

        }

        protected void DrawHorizontalPanel(IDrawingContext context, double left, double right, double height, List<string> labels, int count, bool isTop)
        {
            var font = this.GetFont();
            var fontAnalyzerService = new FontAnalyzerProvider ();
            // The panel is filled below the strip for top tabs and above it for bottom tabs. A
            // transparent pen is used so that only the polyline draws the border.
            context.DrawRectangle(new Vector2D(0, isTop?height:0), new Vector2D(Size.X, Size.Y-height), 0.0,ForeFill,Pen.Transparent);
            // The outline runs from the strip's start back to the edge, around the panel and back
            // to right, leaving the stretch under the tabs open.
            var ps = new[]
                         {
                             new Vector2D(left, height),
                             new Vector2D(0, height),
                             new Vector2D(0, Size.Y),
                             new Vector2D(Size.X, Size.Y),
                             new Vector2D(Size.X, height),
                             new Vector2D(right, height)
                         };
            // For bottom tabs, every point is flipped about the block's horizontal middle, so y
            // becomes Size.Y - y.
            if (!isTop)
            {
                for(var i = 0; i<ps.Length; i++)
                    ps[i] = new Vector2D(ps[i].X,Size.Y-ps[i].Y);
            }
            this.DrawPolyLine(context,ps);

            // Tab widths are recomputed with the same formula and order as in DrawContent, so x
            // advances just as dx did. Only the first count labels are drawn.
            var x = left;
            for (var i = 0; i < count; i++)
            {
                var width = fontAnalyzerService.GetMultilineBlockSize(labels [i], font).X+2*HorizontalCaptionIndent;
                DrawHorizontalTab (context, new Vector2D (x, isTop?0:Size.Y-height), new Vector2D (width, height), labels [i], isTop);
                x += width;
            }
        }

        protected void DrawHorizontalTab(IDrawingContext context, Vector2D location, Vector2D size, string text, bool isTop)
        {
            var isSelected = false;
            // A leading "!" is removed, the rest is trimmed, and the tab is marked as selected.
            if (text.StartsWith ("!"))
            {
                text = text.Substring (1).Trim ();
                isSelected = true;
            }
            
            // The points are bottom-left, top-left, top-right pulled in by one indent, then
            // bottom-right, which gives the tab a slanted right edge.
            var ps = new [] {
                location + size.MultiplyComponents (0, 1),
                location,
                location + size.MultiplyComponents (1, 0) - new Vector2D (HorizontalCaptionIndent, 0),
                location + size
            };
            // Bottom tabs are mirrored in Y about the tab's own center, so the slanted edge stays
            // on the right and the side that meets the panel faces it.
            if (!isTop)
            {
                for(var i = 0; i<ps.Length; i++)
                    ps[i] = Mirror(ps[i], location + size/2, Direction.Y);
            }
            DrawText(context, ps, isSelected, location, size, text);
        }

        /// <summary>
        /// Vertical counterpart of DrawHorizontalPanel. For left tabs the panel sits right of the
        /// tab column; for right tabs the points are flipped to Size.X - x.
        /// </summary>
        private void DrawVerticalPanel(IDrawingContext context, double top, double bottom, double width, List<string> labels, int count, bool isLeft)
        {
            var font = this.GetFont();
            var fontAnalyzerService = new FontAnalyzerProvider ();
            context.DrawRectangle(new Vector2D(isLeft?width:0, 0), new Vector2D(Size.X-width, Size.Y), 0.0,ForeFill,Pen.Transparent);
            var ps = new[]
                         {
                             new Vector2D(width, top),
                             new Vector2D(width, 0),
                             new Vector2D(Size.X, 0),
                             new Vector2D(Size.X, Size.Y),
                             new Vector2D(width, Size.Y),
                             new Vector2D(width, bottom)
                         };
            if (!isLeft)
            {
                for(var i = 0; i<ps.Length; i++)
                    ps[i] = new Vector2D(Size.X-ps[i].X,ps[i].Y);
            }
            this.DrawPolyLine(context, ps);

            var y = top;
            for (var i = 0; i < count; i++)
            {
                var height = fontAnalyzerService.GetMultilineBlockSize(labels [i], font).Y+2*VerticalCaptionIndent;
                DrawVerticalTab(context, new Vector2D (isLeft?0:Size.X-width, y), new Vector2D (width, height), labels [i], isLeft);
                y += height;
            }
        }

        private void DrawVerticalTab(IDrawingContext context, Vector2D location, Vector2D size, string text, bool isLeft)
        {
            // Each tab is shrunk by half an indent at top and bottom, so neighbouring tabs are
            // separated by a gap.
            var borderIndent = VerticalCaptionIndent/2;
            location += new Vector2D (0, borderIndent);
            size -= new Vector2D (0, 2*borderIndent);
            var isSelected = false;
            if (text.StartsWith ("!"))
            {
                text = text.Substring (1).Trim ();
                isSelected = true;
            }
            
            // The first and last points are short stubs on the panel side, reaching half an indent
            // beyond the tab. They span exactly the trimmed strip, so the column edge stays
            // continuous.
            var ps = new [] {
                location + size.MultiplyComponents (1, 0)-new Vector2D (0, VerticalCaptionIndent/2),
                location + size.MultiplyComponents (1, 0),
                location,
                location + size.MultiplyComponents (0, 1),
                location + size,
                location + size+new Vector2D (0, VerticalCaptionIndent/2)
            };
            if (!isLeft)
            {
                for(var i = 0; i<ps.Length; i++)
                    ps[i] = Mirror(ps[i], location + size/2, Direction.X);
            }
            DrawText(context, ps, isSelected, location, size, text);
        }

        private void DrawText(IDrawingContext context, Vector2D[] points, bool selected, Vector2D location, Vector2D size, string text)
        {
            // A selected tab is filled with the panel's ForeFill and gets an open polyline border,
            // so it merges with the panel; other tabs get Fill and a closed polygon border.
            if (selected)
            {
                context.DrawPolygon(points, ForeFill, Pen.Transparent);
                context.DrawPolyline(points, this.GetPen());
            }
            else
                context.DrawPolygon(points, Fill, this.GetPen());
            // The caption is centred in the tab rectangle, using TextFill.
            context.DrawText(text, new Rectangle2D(location, size), VAlign.Center, TextAlign.Center, this.GetFont(), TextFill, FillPattern.Transparent);
        }

        private Vector2D Mirror (Vector2D point, Vector2D center, Direction direction)
        {
            var res = point;
            // Reflects one coordinate about the center and leaves the other unchanged; for
            // example, 2 about a center of 5 becomes 8.
            res [direction] = center [direction] + (center [direction] - res [direction]);
            return res;
        }
    }
}
