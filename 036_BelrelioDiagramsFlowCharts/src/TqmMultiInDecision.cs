using Belrelio;
using Belrelio.Drawing;
using Belrelio.Serialization;


namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Represents a decision for TQM.
	/// </summary>
	[StoredClass("Tqm.MultiInDecision")]
	public class TqmMultiInDecision : TqmDecision
	{
		/// <summary>
		/// Draws the content.
		/// </summary>
		/// <param name="context">The context.</param>
		protected override void DrawContent(IDrawingContext context)
		{
			base.DrawContent(context);
			this.DrawLine(context, new Vector2D(0, 0), new Vector2D(0, Size.Y));
		}

		/// <summary>
		/// Registers the ports.
		/// </summary>
		protected override void RegisterPorts()
		{
			base.RegisterPorts();
			// Adds left ports at 0, 0.25, 0.75 and 1 of the height. Index 2, the middle, is
			// skipped, likely because the base registers a port there.
			for (var i = 0; i < 5; i++)
			{
				if (i != 2)
				{
					// The loop variable is copied so each lambda captures its own index.
					var index = i;
					RegisterPort("left" + i, () => Size.MultiplyComponents(new Vector2D(0, 0.25 * index)), 180);
				}
			}
		}
	}
}
