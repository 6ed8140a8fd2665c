/*
 * A point handle in the Special style that reads and writes a text connection's TextPosition
 * directly. It is hidden while the connection's Text is null or empty.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class ConnectionTextPositionAdorner : PointAdorner
    {
        /// <summary>
        /// The same connection passed to the base constructor, kept here to reach its text
        /// properties.
        /// </summary>
        TextConnectionBase element;

        public ConnectionTextPositionAdorner(IContainer container, TextConnectionBase element)
            : base(container, element, false, PointAdornerStyle.Special)
        {
            this.element = element;
        }

        protected override bool IsVisible
        {
            get { return !string.IsNullOrEmpty(element.Text); }
        }

        public override Vector2D Point
        {
            get
            {
                return element.TextPosition;
            }
            set
            {
                element.TextPosition = value;
            }
        }
    }
}
