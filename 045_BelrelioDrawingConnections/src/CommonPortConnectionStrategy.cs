/*
 * Handles common-case port connections by passing the whole request list and element list
 * unchanged to a new HierarchyPortConnectionStrategy, so its result is that strategy's result.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Diagrams;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Represents a port connection strategy for common cases. 
    /// </summary>
    public class CommonPortConnectionStrategy : IPortConnectionStrategy
    {
        #region IPortConnectionStrategy Members

        public void RequestProcessing(List<PortConnectionStrategyRequest> requests, List<IDrawingElement> elements)
        {
            new HierarchyPortConnectionStrategy().RequestProcessing(requests, elements);
        }

        #endregion
    }
}
