/*
 * Single flat colour fill, black by default. It has no geometry, so it never reports absolute
 * coordinates, and its replace colour is simply its colour.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("SolidFill")]
    public sealed class SolidFill : FillPattern
    {
        private Color color = Color.Black;

        public SolidFill() { }

        public SolidFill(Color color)
        {
            this.color = color;
        }

        [StoredProperty]
        public Color Color
        {
            get { return color; }
            set
            {
                CheckIsNotSealed();

                if (color != value)
                {
                    color = value;
                }
            }
        }

        public override Sealable Clone()
        {
            return new SolidFill() { Color = Color };
        }

        /// <summary>
        /// Transforms and bounds change nothing here. A sealed fill is returned itself; an unsealed
        /// one is copied, so the result is a separate instance.
        /// </summary>
        public override FillPattern ApplyTransform(Belrelio.AffineTransform transform)
        {
            if (IsSealed) return this;
            return (FillPattern)Clone();
        }

        public override FillPattern AlignToBounds(Rectangle2D bounds)
        {
            if (IsSealed) return this;
            return (FillPattern)Clone();
        }

        public override bool IsInAbsoluteCoordinates
        {
            get { return false; }
        }

        /// <summary>
        /// Equality and hashing both depend on Color alone, so they agree.
        /// </summary>
        public override bool Equals(object obj)
        {
            var fill = obj as SolidFill;
            if (fill is null) return false;
            return fill.Color == Color;
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode();
        }

        public override void Visit(IFillPatternVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override Color GetReplaceColor()
        {
            return Color;
        }
    }
}
