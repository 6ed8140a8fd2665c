using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Represents a strategy to process port connections between a-priori defined figures.
    /// </summary>
    public class FlowChartPortConnectionStrategy : IPortConnectionStrategy
    {
        #region IPortConnectionStrategy Members

        /// <summary>
        /// Flow charts add no port rules of their own and pass everything to the hierarchy
        /// strategy.
        /// </summary>
        public void RequestProcessing(List<PortConnectionStrategyRequest> requests, List<IDrawingElement> elements)
        {
            new HierarchyPortConnectionStrategy().RequestProcessing(requests, elements);
        }

        #endregion
    }
}
