/*
 * Tracks which other node lies under a dragged org chart element, highlights that node's figure
 * port, and can connect the two. UpdateAdorner hit-tests a drawing rectangle, picks the first
 * acceptable node and replaces the single highlight adorner only when that node changes.
 * TryConnectToHitElement then uses the remembered node. The view and adorners layer are resolved
 * once in the constructor from the container's IViewService.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    public class OrgChartConnectionTargetsManager
    {
        private Canvas adornersLayer;
        /// <summary>
        /// At most one highlight exists at a time: the adorner shown for hitNode, or null.
        /// </summary>
        private AdornerControl hitAdorner;
        private INode hitNode;

        public OrgChartConnectionTargetsManager(IContainer container, INode element)
        {
            this.Container = container;
            this.Element = element;
            this.View = container.Resolve<IViewService>().View;
            this.adornersLayer = container.Resolve<IViewService>().ViewSurface.AdornersLayer;
        }

        private IContainer Container { get; set; }
        private View View { get; set; }

        private INode Element { get; set; }

        private void CreateAdorner(INode element)
        {
            // The old highlight is always removed first, so passing null just clears it.
            RemoveAdorner();
            if (element != null)
            {
                var adorderBuilder = new ConnectionPortAdornerBuilder(Container, element);
                // FigurePort is non-null here because ValidHitNode rejects nodes without one.
                Adorner adorner = adorderBuilder.GetAdorner(element.FigurePort);
                hitAdorner = adorner.CreateUIElement() as AdornerControl;
                hitAdorner.IsHighlighted = true;
                adornersLayer.Children.Add(hitAdorner);
            }
        }

        public void RemoveAdorner()
        {
            adornersLayer.Children.Remove(hitAdorner);
            hitAdorner = null;
        }
        /// <summary>
        /// Rejects non-nodes, the dragged element itself, anything in its Elements or whose
        /// Elements hold it, and a non-main member of an OrgChartImageGroup on either side. It also
        /// rejects the node when either side has no figure port.
        /// </summary>
        private bool ValidHitNode(object testObject)
        {
            INode hitObject = testObject as INode;
            if ((hitObject == null) || (hitObject == Element))
            {
                return false;
            }
            if ((this.Element is ICompositeDrawingElement) && (this.Element as ICompositeDrawingElement).Elements.Contains(hitObject))
            {
                return false;
            }
            if ((hitObject is ICompositeDrawingElement) && (hitObject as ICompositeDrawingElement).Elements.Contains(this.Element))
            {
                return false;
            }
            if ((this.Element.Parent is OrgChartImageGroup) && (!OrgChartImageGroup.IsMainElement(this.Element.Parent as OrgChartImageGroup, this.Element)))
            {
                return false;
            }
            if ((hitObject.Parent is OrgChartImageGroup) && (!OrgChartImageGroup.IsMainElement(hitObject.Parent as OrgChartImageGroup, hitObject)))
            {
                return false;
            }
            if ((hitObject.FigurePort == null) || (this.Element.FigurePort == null))
            {
                return false;
            }
            return true; 
        }

        public void UpdateAdorner(Rectangle2D drawingRect)
        {
            // The rectangle is in drawing coordinates and is converted to view coordinates for hit
            // testing; the first valid node in hit order wins.
            List<Object> hitElements = View.HitTestAll(View.ToView(drawingRect)).ToList();
            INode hitNode = hitElements.Where(el => ValidHitNode(el)).Select(el => el as INode).FirstOrDefault();
            // Comparing with the stored node avoids rebuilding the adorner on every update while
            // the same node stays under the rectangle; a change to null removes the highlight.
            if (hitNode != this.hitNode)
            {
                this.hitNode = hitNode;
                CreateAdorner(this.hitNode);
            }
        }

        public void TryConnectToHitElement()
        {
            if (hitNode != null)
            {
                // The hit node's IAutoConnectable creates the connection, which is added to the
                // root only if OrgChartHelper.TryConnect accepts it. A collapsed hit node is
                // expanded before LayoutTree reruns the layout from it. The highlight stays until
                // RemoveAdorner is called.
                IConnection connection = Container.Resolve<IAutoConnectable>(hitNode).CreateConnection();
                if (OrgChartHelper.TryConnect(hitNode, Element, connection))
                {
                    View.GetRootElement().Elements.Add(connection);
                    if (!OrgChartHelper.IsExpanded(Container, hitNode))
                    {
                        OrgChartExpandManager.ChangeExpand(Container, hitNode, true);
                    }
                    OrgChartLayoutEngine.Instance.LayoutTree(Container, hitNode);
                }
            }
        }
    }
}
