/*
 * Shows or hides the part of an org chart below a node. ChangeExpand flips the node's IsExpanded
 * flag and applies the new value to every node in the expand subtree: the node itself, its inner
 * elements, its image-group partners and its links to its parents. It then lays the tree out again
 * from the node. The three-argument overload toggles only when the requested state differs, so
 * calling it again with the same value does nothing.
 */
using System;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
    public static class OrgChartExpandManager
    {
        public static void ChangeExpand(IContainer container, INode node)
        {
            var aProperties = container.Resolve<IOrgChartProperties>(node);
            aProperties.IsExpanded = !aProperties.IsExpanded;
            var aSubtree = OrgChartHelper.GetExpandSubtree(container, node);
            foreach (var element in aSubtree)
            {
                var aTargetElement = element as Element;
                // Only nodes are handled; other entries of the subtree, such as connections, are
                // skipped.
                if (aTargetElement == null || !(aTargetElement is INode))
                    continue;
                foreach (var aParent in OrgChartHelper.GetParents(element))
                {
                    foreach (var aLink in OrgChartHelper.GetAllConnections(aTargetElement as INode, aParent).Cast<Element>())
                        aLink.IsVisible = aProperties.IsExpanded;
                }
                ChangeVisible(aTargetElement, aProperties.IsExpanded);                
            }
            // A link from the node to one of its own parents follows the new state only when that
            // parent lies inside the subtree being toggled.
            foreach (var aParent in OrgChartHelper.GetParents(node))
            {
                if (aSubtree.Contains(aParent))
                    foreach (var aLink in OrgChartHelper.GetAllConnections(node, aParent).Cast<Element>())
                        aLink.IsVisible = aProperties.IsExpanded;                
            }

            // Layout runs last, once every visibility flag holds its new value.
            OrgChartLayoutEngine.Instance.LayoutTree(container, node);
        }

        /// <summary>
        /// Applies the state to the element, to every element nested inside it when it is a
        /// composite, and, when it sits in an OrgChartImageGroup, to every member of that group, so
        /// the picture and the label follow the node.
        /// </summary>
        private static void ChangeVisible(Element element, bool isVisible)
        {
            element.IsVisible = isVisible;
            var aComposite = element as ICompositeDrawingElement;
            if (aComposite != null)
            {
                var aMoveElements = aComposite.Elements.GetItemsInTree().OfType<Element>();
                foreach (var aMoveElement in aMoveElements)
                    aMoveElement.IsVisible = isVisible;
            }
            if (element.Parent is OrgChartImageGroup)
            {
                foreach (var aLink in ((OrgChartImageGroup) element.Parent).Elements)
                    aLink.IsVisible = isVisible;
            }
        }

        public static void ChangeExpand(IContainer container, INode node, bool expand)
        {
            if (expand != OrgChartHelper.IsExpanded(container, node))
                ChangeExpand(container, node);
        }
    }
}
