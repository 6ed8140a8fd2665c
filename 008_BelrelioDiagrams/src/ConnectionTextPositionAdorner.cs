/*
 * Provides a point handle bound directly to a text connection's TextPosition: reading it returns
 * that position, and dragging it writes the new position back. The handle is hidden while the
 * connection's text is null or empty.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class ConnectionTextPositionAdorner : PointAdorner
    {
        private TextConnectionBase element;

        public ConnectionTextPositionAdorner(IContainer container, TextConnectionBase element)
            : base(container, element, false, PointAdornerStyle.Simple)
        {
            this.element = element;
        }

        protected override bool IsVisible
        {
            get
            {
                return !String.IsNullOrEmpty(this.element.Text);
            }
        }

        public override Vector2D Point
        {
            get
            {
                return this.element.TextPosition;
            }
            set
            {
                this.element.TextPosition = value;
            }
        }
    }
}
