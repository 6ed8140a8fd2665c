/*
 * Supplies adorners for a chevron group: the base set first, then one group adorner.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Diagrams.FlowCharts.Chevrons
{
	/// <summary>
	/// Defines an adornser provider for <see cref="ChevronGroup"/> components
	/// </summary>
	[AdornersProvider (typeof (ChevronGroup))]
	public class ChevronGroupAdornersProvider : AdornersProvider<ChevronGroup>
	{
		public override void GetAdorners (ChevronGroup element, System.Collections.Generic.IList<Adorner> adorners)
		{
			base.GetAdorners (element, adorners);

			// The group adorner is given the provider's Container along with the element itself.
			adorners.Add (new ChevronGroupAdornerGroup (Container, element));
		}
	}
}
