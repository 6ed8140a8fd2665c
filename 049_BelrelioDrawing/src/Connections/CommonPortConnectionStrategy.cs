/*
 * Passes every request straight to a new HierarchyPortConnectionStrategy, so these connections get
 * the same side correction and best-distance choice.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    public class CommonPortConnectionStrategy : IPortConnectionStrategy
    {
        public void RequestProcessing(List<PortConnectionStrategyRequest> requests, List<IDrawingElement> elements, int border)
        {
            new HierarchyPortConnectionStrategy().RequestProcessing(requests, elements, border);
        }
    }
}
