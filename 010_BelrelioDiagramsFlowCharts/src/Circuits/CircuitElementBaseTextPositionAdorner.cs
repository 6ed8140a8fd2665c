/*
 * Provides a small-cross handle that lets the user drag a circuit element's text label. The handle
 * sits at Position plus TextDisplacement, and setting the point stores only the offset, so the
 * label keeps its place relative to the element when the element moves.
 */
using Belrelio.Diagrams;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using System.Diagnostics.Contracts;
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public class CircuitElementBaseTextPositionAdorner : PointAdorner
    {
        private readonly CircuitElementBase element;
        public CircuitElementBaseTextPositionAdorner(IContainer container, CircuitElementBase element)
            : base(container, element, false, PointAdornerStyle.SmallCross)
        {
            this.element = element;
        }
        /// <summary>
        /// The handle is hidden when the element's text is null or empty, because there is no label
        /// to move.
        /// </summary>
        protected override bool IsVisible
        {
            get
            {
                return !string.IsNullOrEmpty(element.Text);
            }
        }
        public override Vector2D Point
        {
            get
            {
                return element.Position + element.TextDisplacement;
            }
            set
            {
                // For example, with the element at (100, 50), dragging the handle to (130, 60)
                // stores a displacement of (30, 10).
                element.TextDisplacement = value - element.Position;
            }
        }
    }
}
