/*
 * Moves an org-chart node together with its subtree. In figure auto-connect mode, the node can
 * also be dropped onto another node to connect them. StartTransform creates a targets manager,
 * Move refreshes its hit from the new bounding box, DrawOverlay shows the target, and EndTransform
 * connects and then discards the manager. After a drop, if the page has LayoutAutoUpdate set,
 * every node in the tree is laid out again inside one transaction.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio;
using Belrelio.Diagrams;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
    public class OrgChartElementMoveBehaviour : MoveBehaviour<Element>
    {
        private OrgChartConnectionTargetsManager manager;
        public override void Move(Vector2D delta)
        {
            base.Move(delta);
            if (manager != null)
                manager.Update(Element.GetBoundingBox());
        }
        public override void StartTransform()
        {
            base.StartTransform();
            // The mode is read once per drag. If it is off, manager stays null, which is why Move
            // and DrawOverlay check for null.
            if (OrgChartHelper.IsFigureAutoConnectMode)
                manager = new OrgChartConnectionTargetsManager(Container, Element as INode);
        }
        public override void EndTransform()
        {
            base.EndTransform();
            if (manager != null)
            {
                manager.TryConnectToHitElement();
                manager = null;
            }
            var page = Container.Resolve<IViewService>().ViewModel.GetRootElement() as Page;
            if (page != null && page.LayoutAutoUpdate)
            {
                using (var change = Container.Resolve<ChangeTracker>().BeginTransaction())
                {
                    foreach (INode node in page.Elements.GetItemsInTree().OfType<INode>())
                    {
                        OrgChartLayoutEngine.Instance.Layout(Container, node);
                    }
                }
            }
        }
        public override void DrawOverlay(IDrawingContext context)
        {
            if (manager != null)
                manager.DrawOverlay(context);
        }
        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            foreach (var node in OrgChartHelper.GetSubtree(Element as INode))
            {
                // A node inside an image group is replaced by its group, so the whole group moves
                // with it.
                if (node.Parent is IOrgChartImageGroup)
                {
                    yield return node.Parent;
                }
                else
                {
                    yield return node;
                }
            }
        }
    }
}
