using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.UML
{
	/// <summary>
	/// Provides initialization implementaion for <see cref="UmlNode"/> element
	/// </summary>
	[Initializer (typeof (UmlNode))]
	public class UmlNodeInitializer : Initializer<UmlNode>
	{
		public override void Drop (Diagrams.FlowCharts.UML.UmlNode element, Belrelio.Vector2D point)
		{
			// The scaling runs after the base drop, so it applies to whatever control point the
			// base sets.
			base.Drop (element, point);

			// Adjust control point location
			element.AbsoluteControlPoint *= 3;
		}
	}
}
