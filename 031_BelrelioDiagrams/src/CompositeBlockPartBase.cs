using System;
using Belrelio.Drawing;
namespace Belrelio.Diagrams
{
    /// <summary>
    /// A section of a <see cref="CompositeBlock"/>: a band of the block at an offset made of the
    /// portions and fixed sizes of the parts before it. Bounds are in the block's internal
    /// coordinates; the part is painted in the block's rotated frame, its text inside TextBounds.
    /// </summary>
    public abstract class CompositeBlockPartBase : TextPart<CompositeBlock>
    {
        /// <summary>
        /// Sum of the portions of the scalable parts before this one.
        /// </summary>
        public double RelativeOffset { get; set; }

        /// <summary>
        /// Sum of the sizes of the fixed-size parts before this one.
        /// </summary>
        public double AbsoluteOffset { get; set; }

        protected double SumRelative
        {
            get { return Parent.SumRelative; }
        }

        protected double SumAbsolute
        {
            get { return Parent.SumAbsolute; }
        }

        /// <summary>
        /// Where this part starts along the block: its share of the space left by the fixed-size
        /// parts, plus the fixed sizes before it. E.g. RelativeOffset 1 of SumRelative 2, parent
        /// 200, SumAbsolute 40 and AbsoluteOffset 20 gives 100.
        /// </summary>
        protected double GetTotalOffset(double parentAbsoluteSize)
        {
            return (Math.Abs(SumRelative) > 1e-9 ? RelativeOffset / SumRelative : 0.0) * (parentAbsoluteSize - SumAbsolute) + AbsoluteOffset;
        }

        /// <summary>
        /// Keeps a band inside the block: no negative size, no reach past the block's end.
        /// </summary>
        protected Rectangle2D GetCorrectBounds(Rectangle2D bounds)
        {
            bounds = bounds.GetPositiveRectangle();
            double bottom = Math.Min(bounds.Bottom, Parent.Size.Y);
            double top = Math.Min(bounds.Top, bottom);
            return new Rectangle2D(bounds.Left, top, bounds.Size.X, bottom - top);
        }

        /// <summary>
        /// The band in the block's internal coordinates.
        /// </summary>
        public abstract Rectangle2D Bounds { get; }

        public virtual Rectangle2D TextBounds
        {
            get { return Bounds; }
        }

        public bool IsFirst
        {
            get { return Parent.Elements.IndexOf(this) == 0; }
        }

        public bool IsLast
        {
            get { return Parent.Elements.IndexOf(this) == Parent.Elements.Count - 1; }
        }

        /// <summary>
        /// The band's outline; the block's outer corners (top of the first part, bottom of the
        /// last) are rounded by radius.
        /// </summary>
        protected DrawingGeometry GetRoundBorderGeometry(bool isClosed, double radius = 0)
        {
            var b = Bounds;
            double r = MathUtilities.Clamp(radius, 0, Math.Min(b.Size.X, b.Size.Y) / 2);
            double rt = IsFirst ? r : 0;
            double rb = IsLast ? r : 0;
            var geometry = new DrawingPathGeometry(new Vector2D(b.Left, b.Top + rt), isClosed, true);
            if (rt > 0)
                geometry.AddArc(new Vector2D(rt, rt), 0, false, DrawingSweepDirection.Clockwise, new Vector2D(b.Left + rt, b.Top));
            geometry.AddLine(new Vector2D(b.Right - rt, b.Top));
            if (rt > 0)
                geometry.AddArc(new Vector2D(rt, rt), 0, false, DrawingSweepDirection.Clockwise, new Vector2D(b.Right, b.Top + rt));
            geometry.AddLine(new Vector2D(b.Right, b.Bottom - rb));
            if (rb > 0)
                geometry.AddArc(new Vector2D(rb, rb), 0, false, DrawingSweepDirection.Clockwise, new Vector2D(b.Right - rb, b.Bottom));
            geometry.AddLine(new Vector2D(b.Left + rb, b.Bottom));
            if (rb > 0)
                geometry.AddArc(new Vector2D(rb, rb), 0, false, DrawingSweepDirection.Clockwise, new Vector2D(b.Left, b.Bottom - rb));
            geometry.AddLine(new Vector2D(b.Left, b.Top + rt));
            return geometry;
        }

        /// <summary>
        /// The band's outline with square corners.
        /// </summary>
        protected DrawingGeometry GetBorderGeometry(bool isClosed = true)
        {
            return GetRoundBorderGeometry(isClosed);
        }

        /// <summary>
        /// True for the top part of the block, the first one.
        /// </summary>
        protected bool IsUp()
        {
            return IsFirst;
        }

        /// <summary>
        /// The box around the band turned into the page's coordinates.
        /// </summary>
        public override Rectangle2D GetBoundingBox()
        {
            var b = Bounds;
            return Rectangle2D.BuildByPoints(Parent.ToExternalCoords(b.TopLeft), Parent.ToExternalCoords(b.TopRight),
                Parent.ToExternalCoords(b.BottomLeft), Parent.ToExternalCoords(b.BottomRight));
        }

        /// <summary>
        /// Figure then text, in the block's rotated frame.
        /// </summary>
        public override void Draw(IDrawingContext context)
        {
            context.BeginTransformGroup(Parent.Location, Parent.Rotation);
            context.StartOpacityLayer(Opacity, this.GetShadow());
            if (IsSketch)
                DrawContent(new SketchDrawingContext(context));
            else
                DrawContent(context);
            if (!string.IsNullOrEmpty(Text))
                context.DrawText(Text, TextBounds, VerticalAlignment, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
            context.EndOpacityLayer();
            context.EndTransform();
        }
    }

    public abstract class ScalableCompositeBlockPart : CompositeBlockPartBase
    {
        public static readonly AutomatedPropertyKey PortionPropertyKey = new AutomatedPropertyKey();

        [UpdatesLayout]
        [AutomatedProperty(DefaultValue = 1.0, IsNotNull = true)]
        public double Portion
        {
            get { return (double)GetValue(PortionPropertyKey); }
            set { SetValue(PortionPropertyKey, value); }
        }

        /// <summary>
        /// Height is this part's share of the parent height left after fixed-size parts. E.g.
        /// Portion 1, SumRelative 4, parent 200, SumAbsolute 40 gives 40.
        /// </summary>
        protected double GetSize(double parentAbsoluteSize)
        {
            // A zero sum of portions yields zero height instead of dividing by zero.
            return (Math.Abs(SumRelative) > 1e-9 ? Portion / SumRelative : 0.0) * (parentAbsoluteSize - SumAbsolute);
        }

        /// <summary>
        /// Parts stack vertically at full parent width, starting at the offset returned by
        /// GetTotalOffset.
        /// </summary>
        public override Rectangle2D Bounds => GetCorrectBounds(new Rectangle2D(0, GetTotalOffset(Parent.Size.Y), Parent.Size.X, GetSize(Parent.Size.Y)));
    }

    public abstract class FixedSizeCompositeBlockPart : CompositeBlockPartBase
    {
        public static readonly AutomatedPropertyKey SizePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = 20.0, IsNotNull = true)]
        [UpdatesLayout]
        public double Size
        {
            get { return (double)GetValue(SizePropertyKey); }
            set { SetValue(SizePropertyKey, value); }
        }
        /// <summary>
        /// Height is Size as stored, independent of the parent height.
        /// </summary>
        public override Rectangle2D Bounds => GetCorrectBounds(new Rectangle2D(0, GetTotalOffset(Parent.Size.Y), Parent.Size.X, Size));
    }
}
