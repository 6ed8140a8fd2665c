/*
 * A strategy that handles a batch of port connection requests together, given the drawing elements
 * involved and an integer border.
 */
using Belrelio.Drawing.Connections;

namespace Belrelio.Drawing.Connections
{
    public interface IPortConnectionStrategy
    {
        void RequestProcessing(System.Collections.Generic.List<PortConnectionStrategyRequest> requests,
                               System.Collections.Generic.List<IDrawingElement> elements,
                               int border);
    }
}
