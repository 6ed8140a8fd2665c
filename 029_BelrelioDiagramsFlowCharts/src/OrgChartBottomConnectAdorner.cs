/*
 * Specializes the org chart connect adorner so it sits at the bottom center of the element's
 * logical bounds with an angle of 90. Both constructors only forward to the base class, and
 * neighbor creation with its tree relayout is inherited.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Drawing.Transformers;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a bottom connect adorner for org chart elements.
    /// </summary>
    public class OrgChartBottomConnectAdorner : OrgChartConnectAdorner
    {
        public OrgChartBottomConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, port)
        {
        }

        public OrgChartBottomConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port, ConnectionParameter portParameter)
            : base(container, element, port, portParameter)
        {
        }

        protected override double GetAngleInternal()
        {
            return 90;
        }

        protected override Vector2D GetPointInternal()
        {
            // The bounds are resolved again on every call, so they follow the element as it moves
            // or resizes.
            return Container.Resolve<ITransformer>(Element).GetLogicalBounds().GetBottomCenter();
        }
    }
}
