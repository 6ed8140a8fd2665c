using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	public class CircuitElementBaseTextPositionAdorner : PointAdorner
	{
		/// <summary>
		/// Holds the element whose label offset this adorner reads and writes.
		/// </summary>
		private CircuitElementBase element;

		public CircuitElementBaseTextPositionAdorner(IContainer container, CircuitElementBase element)
			: base(container, element, false, PointAdornerStyle.Text)
		{
			this.element = element;
		}

		/// <summary>
		/// The handle is shown only when the element has non-empty text.
		/// </summary>
		protected override bool IsVisible => !string.IsNullOrEmpty(element.Text);

		public override Vector2D Point
		{
			get => element.Position + element.TextDisplacement;
			// Only the offset is stored, so a later move of the element carries the label along.
			// For example, a position of (100,50) with the handle dragged to (130,70) stores
			// (30,20).
			set => element.TextDisplacement = value - element.Position;
		}
	}
}
