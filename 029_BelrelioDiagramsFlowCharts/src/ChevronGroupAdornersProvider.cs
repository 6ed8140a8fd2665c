/*
 * Adds a single ChevronGroupAdornerGroup, built from the provider's Container and the chevron
 * group being edited, after the base adorners.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(ChevronGroup))]
	public class ChevronGroupAdornersProvider : AdornersProvider<ChevronGroup>
	{
		public override void GetAdorners(ChevronGroup element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			adorners.Add(new ChevronGroupAdornerGroup(Container, element));
		}
	}
}
