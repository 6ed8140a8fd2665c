using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts.Chevrons
{
	/// <summary>
	/// Provides initialization implementaion for <see cref="ChevronGroup"/> element
	/// </summary>
	[Initializer (typeof (ChevronGroup))]
	public class ChevronGroupInitializer : Initializer<ChevronGroup>
	{
		/// <summary>
		/// Implements element initialization when the element is dropped to canvas
		/// </summary>
		/// <param name="element">an element</param>
		/// <param name="point">drop coordinates</param>
		public override void Drop (Diagrams.FlowCharts.ChevronGroup element, Belrelio.Vector2D point)
		{
			base.Drop (element, point);

			// The size is read, one component is changed and the whole vector is written back
			// through the Size property.
			Belrelio.Vector2D size = element.Size;

			// Adjust group size according to the number of composione parts
			size[element.ChevronDirection] = element.Size[element.ChevronDirectionPer]* element.Elements.Count;

			// For example, a cross size of 24 and 3 parts gives a length of 72 along the chevron
			// direction. An empty group gets a length of 0.
			element.Size = size;
		}			
	}
}
