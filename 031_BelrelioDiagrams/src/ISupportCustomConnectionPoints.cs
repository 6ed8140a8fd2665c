/*
 * Extends connectable drawing elements with logical bounds and a collection of custom connection
 * points.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

public interface ISupportCustomConnectionPoints : IDrawingElement, IConnectable {
	LogicalBounds GetLogicalBounds();
	CustomConnectionPointCollection CustomConnectionPoints { get; }
}
