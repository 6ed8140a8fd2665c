/*
 * While a node is dragged, finds an org-chart node it could be linked to, highlights that node's
 * connection port and creates the link on request. Update stores in hitNode the first valid node
 * hit at the centre of the dragged bounds. DrawOverlay paints that node's port, and
 * TryConnectToHitElement turns it into a connection, so all three share hitNode. The view model is
 * resolved once, in the constructor.
 */
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    public class OrgChartConnectionTargetsManager
    {
        public OrgChartConnectionTargetsManager(IContainer container, INode element)
        {
            Container = container;
            Element = element;
            ViewModel = Container.Resolve<IViewService>().ViewModel;
        }
        private IContainer Container { get; set; }
        private DrawingViewModel ViewModel { get; set; }
        private INode Element { get; set; }
        private void CreateAdorner(INode element)
        {
        }
        /// <summary>
        /// A candidate is rejected if it is not a node, is the dragged node itself, or either node
        /// contains the other. It is also rejected if the dragged node is a non-main image-group
        /// member, or if either side lacks a figure port.
        /// </summary>
        private bool ValidHitNode(object testObject)
        {
            var node = testObject as INode;
            if (node == null || node == Element)
                return false;
            if (Element is ICompositeDrawingElement && (Element as ICompositeDrawingElement).Elements.Contains(node))
                return false;
            if (node is ICompositeDrawingElement && (node as ICompositeDrawingElement).Elements.Contains(Element))
                return false;
            if (Element.Parent is Belrelio.Diagrams.FlowCharts.OrgChartImageGroup && !Belrelio.Diagrams.FlowCharts.OrgChartImageGroup.IsMainElement(Element.Parent as Belrelio.Diagrams.FlowCharts.OrgChartImageGroup, Element))
                return false;
            // An image-group member is accepted only if it is the group's main element.
            if (node.Parent is Belrelio.Diagrams.FlowCharts.OrgChartImageGroup && !Belrelio.Diagrams.FlowCharts.OrgChartImageGroup.IsMainElement(node.Parent as Belrelio.Diagrams.FlowCharts.OrgChartImageGroup, node))
                return false;
            if (node.FigurePort == null || Element.FigurePort == null)
                return false;
            return true;
        }
        public void Update(Rectangle2D drawingRect)
        {
            var elements = ViewModel.HitTestAll(drawingRect.Center, 6);
            // FirstOrDefault returns null when no node qualifies, so moving away from every target
            // clears the earlier hit.
            hitNode = elements.OfType<INode>().Where((el) => ValidHitNode(el)).Select((el) => el).FirstOrDefault();
        }
        private Connection CreateConnection()
        {
            var con = new Connection();
            con.Name = LocalizationService.Current.GetString("Design", "Connection", "Connection");
            con.StyleName = "Connection 2";
            var result = con;
            // Default values are applied last, and only when the optional service is registered.
            var defValuesService = Container.ResolveOptional<IDefaultValuesService>();
            if (defValuesService != null)
                defValuesService.SetDefaultValuesTo(result);
            return result;
        }
        public void TryConnectToHitElement()
        {
            if (hitNode != null)
            {
                var cons = CreateConnection();
                // hitNode is passed to TryConnect first. After a successful link, the new
                // connection is added to the root element, a collapsed target is expanded, and the
                // target's tree is laid out again. If TryConnect fails, the diagram is left
                // unchanged.
                if (OrgChartHelper.TryConnect(hitNode, Element, cons))
                {
                    ViewModel.GetRootElement().InsertElement(cons);
                    if (!OrgChartHelper.IsExpanded(Container, hitNode))
                        OrgChartExpandManager.ChangeExpand(Container, hitNode, true);
                    OrgChartLayoutEngine.Instance.LayoutTree(Container, hitNode);
                }
            }
        }
        private INode hitNode;
        public void DrawOverlay(IDrawingContext context)
        {
            if (hitNode != null)
            {
                var port = hitNode.FigurePort;
                var portPainter = new ConnectionPortPainter(ViewModel, context, port);
                port.Visit(portPainter);
            }
        }
    }
}
