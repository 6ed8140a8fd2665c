/*
 * Connect adorner for org chart nodes that relays out the tree after a neighbor is created without
 * a specific position. Both constructors only forward to the base class.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a connect adorner on org chart elements.
    /// </summary>
    public class OrgChartConnectAdorner : ConnectAdorner
    {
        public OrgChartConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, port)
        {
        }

        public OrgChartConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port, ConnectionParameter portParameter)
            : base(container, element, port, portParameter)
        {
        }

        /// <summary>
        /// The base class creates the neighbor first. When no position was given,
        /// OrgChartLayoutEngine then lays out the tree from this element so the new node gets a
        /// place. A given position keeps the placement untouched.
        /// </summary>
        protected override void CreateNeighbor(Vector2D? position, bool specificPoint)
        {
            base.CreateNeighbor(position, specificPoint);
            if (!position.HasValue)
            {
                OrgChartLayoutEngine.Instance.LayoutTree(Container, Element as INode);
            }
        }
    }
}
