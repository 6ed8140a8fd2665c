using System;
using Belrelio.Drawing;
namespace Belrelio.Diagrams
{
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
