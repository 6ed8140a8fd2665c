/*
 * Builds the editing handles for a UmlActivation. Besides the base adorners it adds resize handles
 * only at the top and bottom centers, so the element can be stretched vertically, and a
 * connect-point handle on its center port. Highlight adorners come straight from the base, and no
 * connect adorners are produced.
 */
using System.Collections.Generic;
using Belrelio;using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(UmlActivation))]
	public class UmlActivationAdornersProvider : AdornersProvider<UmlActivation>
	{
		public override void GetAdorners(UmlActivation element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			adorners.Add(new ResizeAdorner(Container, element, ResizePoint.TopCenter, false, null));
			adorners.Add(new ResizeAdorner(Container, element, ResizePoint.BottomCenter, false, null));
			// The getter and setter lambdas tie the connect handle to element.Center, so dragging
			// it moves the whole activation.
			adorners.Add(new ConnectPointAdorner(
				Container, element,
				element.CenterPort,
				() => element.Center,
				p =>
				{
					element.Center = p;
				},
				null,
				null)
			);
		}
		
		public override void GetHighlightAdorners(UmlActivation element, IList<Adorner> adorners)
		{
			base.GetHighlightAdorners(element, adorners);
		}

		/// <summary>
		/// Overridden with an empty body, so this element gets no connect adorners.
		/// </summary>
		public override void GetConnectAdorners(UmlActivation element, IList<Adorner> adorners)
		{
		}
	}
}
