/*
 * One colour at an offset along a gradient, stored and compared by value.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("GradientFillStop")]
    public class GradientFillStop : Sealable
    {
        private Color color;
        private double offset;

        public GradientFillStop()
        {
        }

        public GradientFillStop(Color color, double offset)
        {
            this.color = color;
            this.offset = offset;
        }

        [StoredProperty]
        public Color Color
        {
            get { return color; }
            set
            {
                CheckIsNotSealed();
                color = value;
            }
        }

        [StoredProperty]
        public double Offset
        {
            get { return offset; }
            set
            {
                CheckIsNotSealed();
                offset = value;
            }
        }

        /// <summary>
        /// The copy is built through the constructor, so the setters' seal checks are not involved
        /// and the copy depends only on Color and Offset.
        /// </summary>
        public override Sealable Clone()
        {
            return new GradientFillStop(Color, Offset);
        }

        /// <summary>
        /// Two stops are equal only when both offset and colour match exactly. The gradient fills'
        /// Equals methods compare their stop lists item by item with this.
        /// </summary>
        public override bool Equals(object obj)
        {
            var stop = obj as GradientFillStop;
            return stop != null && stop.Offset == Offset && stop.Color == Color;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
