/*
 * Builds the interactive adorners for every circuit element. After the base adorners, it adds
 * fixed editing adorners for delete, smart tags, move, clone, rotate, link, text editing and text
 * positioning. It then adds one auto-connect point for each port the element reports.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	[AdornersProvider(typeof(CircuitElementBase))]
	public class CircuitElementBaseAdornersProvider : AdornersProvider<CircuitElementBase>
	{
		public override void GetAdorners(CircuitElementBase element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			adorners.Add(new DeleteAdorner(Container, element));
			adorners.Add(new SmartTagAdorner(Container, element));
			adorners.Add(new MoveCloneAdorner(Container, element));
			adorners.Add(new MoveAdorner(Container, element));
			adorners.Add(new RotateAdorner(Container, element));
			adorners.Add(new LinkAdorner(Container, element));
			adorners.Add(new EditTextAdorner(Container, element));
			adorners.Add(new CircuitElementBaseTextPositionAdorner(Container, element));
			// A separate adorner is created for each known port, so an element with no ports gets
			// no auto-connect points.
			foreach (var v in element.GetKnownPorts())
			{
				adorners.Add(new AutoConnectPointAdorner(Container, element, v));
			}
		}
	}
}
