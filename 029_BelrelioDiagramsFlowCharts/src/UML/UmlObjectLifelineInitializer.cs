using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.UML
{
	/// <summary>
	/// Provides initialization implementaion for <see cref="UmlObjectLifeline"/> element
	/// </summary>
	[Initializer (typeof (UmlObjectLifeline))]
	public class UmlObjectLifelineInitializer : Initializer<UmlObjectLifeline>
	{
		public override void Drop (Diagrams.FlowCharts.UML.UmlObjectLifeline element, Belrelio.Vector2D point)
		{
			// The length is set after the base drop, so each dropped lifeline starts at 200
			// whatever the base applied.
			base.Drop (element, point);

			// Adjust line length
			element.AbsoluteLineLength = 200;
		}
	}
}
