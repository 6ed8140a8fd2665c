using Belrelio.Drawing;

using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     TQM inbound goods.
	/// </summary>
	[StoredClass("Tqm.InboundGoods")]
	public class TqmInboundGoods: TextBlockBase
	{
		/// <summary>
		///     Draws the content of the object.
		/// </summary>
		/// <param name="context"> <see cref="IDrawingContext"/> </param>
		protected override void DrawContent(IDrawingContext context)
		{
			// Draws a downward triangle from the top corners to the middle of the bottom edge.
			this.DrawPolygon(context, Vector2D.Empty, Size.MultiplyComponents(1, 0), Size.MultiplyComponents(0.5, 1.0));
		}

		/// <summary>
		///     Registers ports for the current item.
		/// </summary>
		protected override void RegisterPorts()
		{
			base.RegisterPorts();

			// Ports sit on the two top corners, facing outward at 180 and 0 degrees.
			RegisterPort("left", () => Size.MultiplyComponents(new Vector2D(0, 0)), 180);
			RegisterPort("right", () => Size.MultiplyComponents(new Vector2D(1, 0)), 0);
		}
	}
}
