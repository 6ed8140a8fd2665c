/*
 * A stored, styleable container block drawn as a rectangle. Its corner radius cannot be negative
 * and is capped at half the block's width whenever it is used.
 */
using System.ComponentModel;

using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams
{
    [StoredClass("Diagrams.ContainerBlock")]
    public class ContainerBlock : ContainerBlockBase, ISupportCornerRounding
    {
        [StyledAttribute(typeof(ISupportCornerRounding))]
        [AutomatedProperty(DefaultValue = 0d)]
        [IsNotNegative]
        [UpdatesVisuals]
        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusPropertyKey);
            set => SetValue(CornerRadiusPropertyKey, value);
        }

        public static readonly AutomatedPropertyKey CornerRadiusPropertyKey = new();

        /// <summary>
        /// Clamps to [0, Size.X / 2] on both read and write, and only width limits it; e.g. width
        /// 40 with CornerRadius 30 reads 20.
        /// </summary>
        public double AbsoluteCornerRadius
        {
            get => CornerRadius.Clamp(0, Size.X / 2);
            set => CornerRadius = value.Clamp(0, Size.X / 2);
        }

        /// <summary>
        /// Drawn in local coordinates from the origin, with the fill counter-adjusted for Location
        /// and Rotation through UnTransformFill.
        /// </summary>
        protected override void DrawContent(IDrawingContext context) => 
            context.DrawRectangle(Vector2D.Empty, Size,
                AbsoluteCornerRadius,
                Fill.UnTransformFill(Location, Rotation),
                this.GetPen());
    }
}
