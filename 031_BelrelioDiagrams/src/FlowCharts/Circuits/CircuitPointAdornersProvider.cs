/*
 * Builds the adorners for CircuitPoint elements. It uses its own fixed list without calling the
 * base provider and without a rotate adorner. It includes an outside-connect adorner bound to the
 * point's FigurePort, plus the shared text-position handle.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	/// <summary>
	/// Adorners for the connection points of circuits.
	/// </summary>
	[AdornersProvider(typeof(CircuitPoint))]
	public class CircuitPointAdornersProvider : AdornersProvider<CircuitPoint>
	{
		public override void GetAdorners(CircuitPoint element, IList<Adorner> adorners)
		{
			adorners.Add(new DeleteAdorner(Container, element));
			adorners.Add(new SmartTagAdorner(Container, element));
			adorners.Add(new MoveCloneAdorner(Container, element));
			adorners.Add(new MoveAdorner(Container, element));
			adorners.Add(new LinkAdorner(Container, element));
			// This is the only EditTextAdorner created with the extra true argument in these
			// providers.
			adorners.Add(new EditTextAdorner(Container, element, true));
			// Connections are offered through the point's single FigurePort rather than through
			// one auto-connect adorner per port.
			adorners.Add(new OutsideConnectAdorner(Container, element, element.FigurePort));
			adorners.Add(new CircuitElementBaseTextPositionAdorner(Container, element));
		}
	}
}
