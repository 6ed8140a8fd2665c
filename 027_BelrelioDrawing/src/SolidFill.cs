/*
 * Fills with a single colour, black unless set. The colour is stored under the "SolidFill" name
 * through the serialization attributes. Changing Color on an unsealed instance clears the cached
 * brush so the next request builds a new SolidColorBrush. Two fills are equal when their colours
 * are equal, and Visit hands this fill to the visitor.
 */
using System.Windows.Media;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClassAttribute("SolidFill")]
    public sealed class SolidFill : FillPattern
    {
        private Color color = Colors.Black;

        public SolidFill()
        { }

        public SolidFill(System.Windows.Media.Color color)
        {
            this.color = color;
        }

        [StoredProperty]
        public Color Color
        {
            get { return color; }
            set
            {
                // Setting the colour on a sealed instance is rejected before anything changes.
                CheckIsNotSealed();
                if (color != value)
                {
                    // The brush is cleared only on an actual change, so assigning the same colour
                    // keeps the existing brush.
                    ClearBrush();
                    color = value;
                };
            }
        }

        public override Immutable Clone()
        {
            // The copy goes through the setter on a new, unsealed instance, so the clone can still
            // be changed.
            return new SolidFill { Color = Color };
        }

        protected override Brush GetBrushInternal()
        {
            return new SolidColorBrush(color);
        } 

        public override bool Equals(object obj)
        {
            var solidFill = obj as SolidFill;
            if (solidFill == null) return false; 
            return solidFill.Color == Color;
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode();
        }


        public override void Visit(IFillPatternVisitor visitor)
        {
            visitor.Visit(this);
        }
    };
}
