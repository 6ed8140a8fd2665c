/*
 * Provides a point handle for a text block's label, shown only when TextPlacement is TextPosition
 * and the text is non-empty. The handle rests at a local anchor, offset by TextDisplacement,
 * rotated by Rotation (converted from degrees) and moved to Location. A drag inverts that chain,
 * so TextDisplacement stores the offset from the anchor.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class TextBlockTextPositionAdorner : PointAdorner
    {
        private TextBlockBase element;

        public TextBlockTextPositionAdorner(IContainer container, TextBlockBase element)
            : base(container, element, false, PointAdornerStyle.Simple)
        {
            this.element = element;
        }

        protected override bool IsVisible
        {
            get
            {
                return !String.IsNullOrEmpty(this.element.Text) &&
                       this.element.TextPlacement == TextPlacement.TextPosition;
            }
        }

        /// <summary>
        /// The anchor is half the width across and 5 units past Size.Y.
        /// </summary>
        private Vector2D GetD(TextBlockBase element)
        {
            return new Vector2D(element.Size.X / 2, element.Size.Y + 5);
        }

        public override Vector2D Point
        {
            get
            {
                return this.element.Location +
                       (GetD(this.element) + this.element.TextDisplacement).Rotate(GeometryUtilities.ConvertToRadians(this.element.Rotation));
            }
            set
            {
                // Example: rotation 0, Location (10,10), size (100,40), drag to (70,60). The
                // anchor is (50,45), so TextDisplacement becomes (60,50) − (50,45) = (10,5).
                this.element.TextDisplacement = (value - this.element.Location).Rotate(GeometryUtilities.ConvertToRadians(-this.element.Rotation)) - GetD(this.element);
            }
        }
    }
}
