using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	/// Represents the connect adorner of an org chart item.
	/// </summary>
	public class OrgChartConnectAdorner : OutsideConnectAdorner
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="OrgChartConnectAdorner"/> class.
        /// </summary>
        /// <param name="container"><see cref="IContainer"/> of the adorner.</param>
        /// <param name="element"><see cref="IDrawingElement"/> of the adorner.</param>
        /// <param name="port"><see cref="ConnectionPort"/> of the adorner.</param>
        public OrgChartConnectAdorner(Belrelio.IContainer container, Belrelio.Drawing.IDrawingElement element, Belrelio.Drawing.Connections.ConnectionPort port) : base(container, element, port)
        {
        }
    }
}
