/*
 * Draws mockup widgets that show a list of text labels one after another along a single direction.
 * There are two of them: a bar, whose labels are separated by commas, and an accordion, with one
 * label per line. For either one, DrawContent splits Text into labels and draws the background.
 * Prepare then sizes each label along Orientation and works out how many fit. DrawAllElements
 * places them end to end and passes each one to the subclass's DrawElement. An arrow is added when
 * some labels were left out. The layerSize, layerCount and realLayerCount fields carry Prepare's
 * results to the later steps of the same DrawContent call.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Mockup.Bar")]
    public class MockupBar : MockupGroupBase
    {
        public MockupBar()
        {
        }

        [AutomatedProperty(DefaultValue = MockupBarKind.ButtonBar, IsNotNull = true)]
        [UpdatesVisuals]
        public MockupBarKind Kind
        {
            get { return (MockupBarKind)GetValue(KindPropertyKey); }
            set { SetValue(KindPropertyKey, value); }
        }

        /// <summary>
        /// With commas as separators, "File, Edit, View" gives three elements once GetLabels trims
        /// the spaces.
        /// </summary>
        protected override char[] GetDelimiters()
        {
            return new[] { ',' };
        }

        /// <summary>
        /// Link bars hide the group background, which also makes ForeFill in the base class return
        /// the shape's Fill instead of the base white.
        /// </summary>
        protected override bool ShowGroupBackground
        {
            get { return Kind != MockupBarKind.LinkBar; }
        }

        protected override void DrawElement(IDrawingContext context, int number, string text, Vector2D location, Vector2D size)
        {
            FillPattern fill = TextFill;
            if (Kind == MockupBarKind.LinkBar)
            {
                MockupItemPresenter.DrawLink(context, new Rectangle2D(location, size), VerticalAlignment, TextAlignment, text, this.GetFont(), false);
            }
            else
            {
                context.DrawText(text, new Rectangle2D(location, size), VerticalAlignment, TextAlignment, this.GetFont(), fill, TextBackground);
            }
            // Every element after the first gets a separator line at its leading edge, spanning
            // the element's full thickness across Orientation; menu bars get no separators.
            if (number != 0 && Kind != MockupBarKind.MenuBar)
            {
                this.DrawLine(context, location, location + new Vector2D(Orientation, 0, size[Vector2D.PerpendicularDirection(Orientation)]));
            }
        }

        public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey();
    }

    /// <summary>
    /// Shared layout for mockups built from a delimited label list; subclasses supply the
    /// delimiters and how one element is drawn.
    /// </summary>
    public abstract class MockupGroupBase : MockupBase
    {
        [AutomatedProperty(DefaultValue = Direction.Right, IsNotNull = true), UpdatesVisuals]
        public Direction Orientation
        {
            get { return (Direction)GetValue(OrientationPropertyKey); }
            set { SetValue(OrientationPropertyKey, value); }
        }

        protected Direction Orientation2
        {
            get { return Vector2D.PerpendicularDirection(Orientation); }
        }

        [AutomatedProperty(DefaultValue = false, IsNotNull = true), UpdatesVisuals]
        public bool ShowArrows
        {
            get { return (bool)GetValue(ShowArrowsPropertyKey); }
            set { SetValue(ShowArrowsPropertyKey, value); }
        }

        protected virtual bool ShowGroupBackground
        {
            get { return true; }
        }

        /// <summary>
        /// With the background hidden, foreground parts use the shape's own Fill rather than the
        /// base white.
        /// </summary>
        protected override FillPattern ForeFill
        {
            get { return ShowGroupBackground ? base.ForeFill : Fill; }
        }

        public virtual bool CanChangeOrientation
        {
            get { return true; }
        }

        /// <summary>
        /// Prepare gives every label at least this length along Orientation, even when its text
        /// measures shorter.
        /// </summary>
        protected virtual double MinLabelSize
        {
            get { return 15; }
        }

        /// <summary>
        /// Empty pieces are removed before trimming, so the whitespace-only middle of "A, ,B"
        /// survives as an empty label.
        /// </summary>
        public List<string> GetLabels()
        {
            return Text.Split(GetDelimiters(), System.StringSplitOptions.RemoveEmptyEntries).Select(name => name.Trim()).ToList();
        }

        protected override void DrawContent(IDrawingContext context)
        {
            List<string> labels = GetLabels();
            if (ShowGroupBackground)
            {
                this.DrawRectangle(context, Vector2D.Empty, Size, 0);
            }
            else
            {
                context.DrawRectangle(Vector2D.Empty, Size, 0, FillPattern.Transparent, null);
            }
            // Prepare must run before DrawAllElements, because it fills layerSize and layerCount
            // and sets realLayerCount for the arrow check below.
            Prepare(context, labels);
            DrawAllElements(context, labels);
            if (ShowArrows && layerCount < realLayerCount)
            {
                DrawArrow(context, Orientation);
            }
        }

        /// <summary>
        /// The triangle is centred across the shape and sits at 1.1 of its length in direction,
        /// just past the far edge. It is 20 units wide, with its tip 10 units further out, and is
        /// filled with Stroke.
        /// </summary>
        protected void DrawArrow(IDrawingContext context, Direction direction)
        {
            Vector2D center = Size.MultiplyComponents(new Vector2D(direction, 1.1, 0.5));
            Vector2D[] v = new[] { center + new Vector2D(direction, 0, -10), center + new Vector2D(direction, 10, 0), center + new Vector2D(direction, 0, +10) };
            context.DrawPolygon(v, Stroke, this.GetPen());
        }

        /// <summary>
        /// These hold Prepare's results: layerSize is each fitted label's length along Orientation,
        /// layerCount is how many labels fit, and realLayerCount is how many labels there are in
        /// all.
        /// </summary>
        protected double[] layerSize = new double[0];
        protected int layerCount = 0;
        protected int realLayerCount = 0;

        /// <summary>
        /// Labels are taken in order until one overflows the remaining space, and the leftover
        /// space is then shared evenly among the labels that fit. For a length of 100 with labels
        /// measuring 30, 40 and 50: 30 and 40 fit, but 50 exceeds the 30 left. So layerCount is 2,
        /// and each fitted label gains 15, giving 45 and 55.
        /// </summary>
        private void Prepare(IDrawingContext context, List<string> labels)
        {
            int count = labels.Count;
            layerCount = realLayerCount = count;
            if (count > 0)
            {
                Font font = this.GetFont();
                layerCount = count;
                layerSize = new double[count];
                double freeSize = Size[Orientation];
                for (int i = 0; i < count; i++)
                {
                    // Because each size is capped at the whole length, the first label always
                    // fits, so layerCount is at least 1 whenever there are labels and the division
                    // below never divides by zero.
                    layerSize[i] = System.Math.Min(System.Math.Max(MinLabelSize, context.MeasureText(labels[i], font, null)[Orientation]), Size[Orientation]);
                    if (freeSize - layerSize[i] < -1e-9)
                    {
                        layerCount = i;
                        break;
                    }
                    freeSize -= layerSize[i];
                }
                if (freeSize > 0)
                {
                    for (int i = 0; i < layerCount; i++)
                    {
                        layerSize[i] += freeSize / layerCount;
                    }
                }
            }
        }

        /// <summary>
        /// Element indices start at 0, which DrawElement overrides use to recognise the first
        /// element.
        /// </summary>
        protected virtual void DrawAllElements(IDrawingContext context, List<string> labels)
        {
            double pos = 0;
            for (int i = 0; i < layerCount; i++)
            {
                Vector2D location = new Vector2D(Orientation, pos, 0);
                DrawElement(context, i, labels[i], location, new Vector2D(Orientation, layerSize[i], Size[Orientation2]));
                pos += layerSize[i];
            }
        }

        protected abstract void DrawElement(IDrawingContext context, int number, string text, Vector2D location, Vector2D size);

        public static readonly AutomatedPropertyKey OrientationPropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey ShowArrowsPropertyKey = new AutomatedPropertyKey();
        protected abstract char[] GetDelimiters();
    }

    /// <summary>
    /// The accordion replaces the base layout with its own, which handles percent labels. The
    /// base's Prepare still runs first and decides whether the arrow appears.
    /// </summary>
    [StoredClass("Mockup.Accordion")]
    public class MockupAccordion : MockupGroupBase
    {
        public MockupAccordion()
        {
            Orientation = Direction.Down;
        }

        public override bool CanChangeOrientation
        {
            get { return false; }
        }

        protected override char[] GetDelimiters()
        {
            // Both line-break characters are delimiters; a CR LF pair adds no extra label because
            // empty pieces are dropped.
            return new[] { '\n', '\r' };
        }

        /// <summary>
        /// Labels ending in % share whatever length the other labels leave after their measured
        /// heights. If no label ends in %, that leftover is spread evenly over all labels instead.
        /// For example, at a height of 200 with lines A (20 high), Body% and B (20 high), Body gets
        /// 160. Without the %, three 20-high lines would each grow by 140 / 3.
        /// </summary>
        protected override void DrawAllElements(IDrawingContext context, List<string> labels)
        {
            Font font = this.GetFont();
            int count = labels.Count;
            if (count > 0)
            {
                double[] sizes = new double[count];
                int percentCount = 0;
                double freeSize = Size[Orientation];
                for (int i = 0; i < count; i++)
                {
                    // A percent label's measured size is never subtracted, so its own text does
                    // not shrink the shared space.
                    sizes[i] = context.MeasureText(labels[i], font, null)[Orientation];
                    if (labels[i].EndsWith("%"))
                    {
                        percentCount++;
                    }
                    else
                    {
                        freeSize -= sizes[i];
                    }
                }

                double dv = percentCount > 0 ? 0 : freeSize / count;

                for (int i = 0; i < count; i++)
                {
                    if (labels[i].EndsWith("%"))
                    {
                        // If the other labels overflow, percent labels get zero length; the % sign
                        // is stripped before drawing.
                        sizes[i] = System.Math.Max(0, freeSize / percentCount);
                        labels[i] = labels[i].Substring(0, labels[i].Length - 1);
                    }
                    else
                    {
                        sizes[i] += dv;
                    }
                }

                double start = 0;
                for (int i = 0; i < count; i++)
                {
                    var location = new Vector2D(Orientation, start, 0);
                    var size = new Vector2D(Orientation, sizes[i], Size[Orientation2]);
                    // Drawing stops at the first section that would end past the shape's length,
                    // beyond a tiny tolerance.
                    if (start + sizes[i] - Size[Orientation] > 1e-9)
                    {
                        break;
                    }
                    DrawElement(context, i, labels[i], location, size);
                    start += sizes[i];
                }
            }
        }

        /// <summary>
        /// A leading ! is removed and marks the section as a header: it is filled with ForeFill,
        /// which for the accordion is the base white, and outlined with the pen. Other sections,
        /// including the first, get only a dividing line at their leading edge.
        /// </summary>
        protected override void DrawElement(IDrawingContext context, int number, string text, Vector2D location, Vector2D size)
        {
            bool fillOnly = false;
            if (text.StartsWith("!"))
            {
                fillOnly = true;
                text = text.Substring(1);
            }
            if (!fillOnly)
            {
                this.DrawLine(context, location, location + new Vector2D(Orientation, 0, size[Vector2D.PerpendicularDirection(Orientation)]));
            }
            else
            {
                context.DrawRectangle(location, size, 0, ForeFill, this.GetPen());
            }
            context.DrawText(text, new Rectangle2D(location, size), VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground);
        }
    }
}
