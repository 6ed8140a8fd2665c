/*
 * Draws a round plus/minus button on a diagram element and flips the element's org-chart expanded
 * state when it is clicked. The state is not kept here: the getter reads it from OrgChartHelper
 * and the setter passes changes to OrgChartExpandManager. The transformer resolved for the element
 * in the constructor gives the bounds the button is placed from.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    public class ExpandAdorner : PointAdornerBase
    {
        private ITransformer transformer;
        public ExpandAdorner(IContainer container, IDrawingElement element)
          : base(container, element)
        {
            transformer = Container.Resolve<ITransformer>(element);
        }
        public bool IsExpanded
        {
            get
            {
                return OrgChartHelper.IsExpanded(Container, Element);
            }
            set
            {
                // Equal values are skipped, so the expand manager is called only on a real change.
                if (IsExpanded != value)
                    OrgChartExpandManager.ChangeExpand(Container, Element as Belrelio.Drawing.Connections.INode, value);
            }
        }
        public override Vector2D Point
        {
            get
            {
                // The position is recomputed on every read from the element's logical bounds with
                // a fixed (20, 20) argument. Because the setter is empty, drags cannot move the
                // button.
                var bounds = transformer.GetLogicalBounds();
                return bounds.GetPoint(Vector2D.Empty, new Vector2D(20.0, 20.0));
            }
            set
            {
            }
        }
        protected override void OnClick(MouseData data)
        {
            // The state flip runs inside a single change-tracker transaction.
            ChangeTracker.BeginTransaction();
            IsExpanded = !IsExpanded;
            ChangeTracker.CommitTransaction();
        }
        protected override Color GetColor()
        {
            return Color.White;
        }
        protected override double GetRadius()
        {
            return 10.0;
        }
        public override void Draw(IDrawingContext context)
        {
            var point = ViewPoint;
            // The radius scales with the view's adorner scale. At scale 1.5, r = 15, so the circle
            // spans 30 units and each bar reaches r - 3 = 12 on either side of the centre. The
            // vertical bar is drawn only when the element is collapsed, which turns the minus into
            // a plus.
            double r = GetRadius() * ViewModel.DrawingView.AdornerScale;
            context.DrawEllipse(point - new Vector2D(r, r), new Vector2D(r * 2, r * 2), FillPattern.White, Pen.Black);
            context.DrawLine(point - new Vector2D(r - 3, 0), point + new Vector2D(r - 3, 0), Pen.Black);
            if (!IsExpanded)
                context.DrawLine(point - new Vector2D(0, r - 3), point + new Vector2D(0, r - 3), Pen.Black);
        }
        public override void DrawOverlay(IDrawingContext context)
        {
        }
    }
}
