/*
 * Toggles whether an org chart node's subtree is shown. It flips the node's expanded flag, then
 * sets the visibility of each subtree node, its nested elements, its image-group siblings and its
 * connections to parents. Finally it lays the tree out again from that node.
 */
namespace Belrelio.Diagrams.FlowCharts
{
	using System.Linq;
	using Drawing;
	using Drawing.Connections;

	public static class OrgChartExpandManager
	{
		public static void ChangeExpand(IContainer container, INode node)
		{
			var orgProp = container.Resolve<IOrgChartProperties>(node);
			// The flag flips first; every visibility set below uses the new value.
			orgProp.IsExpanded = !orgProp.IsExpanded;

			var nodes = OrgChartHelper.GetExpandSubtree(container, node);
			foreach (var n in nodes)
			{
				var el = n as Element;
				if (el != null && el is INode)
				{
					foreach (var parent in OrgChartHelper.GetParents(n))
					{
						var connections = OrgChartHelper.GetAllConnections(el as INode, parent);
						foreach (
							var xconnection in connections.Cast<Element>())
						{
							xconnection.IsVisible = orgProp.IsExpanded;
						}
					}
					ChangeVisible(el, orgProp.IsExpanded);
				}
			}

			// The node's own links to its parents take the flag only when that parent is inside
			// the subtree set.
			foreach (var n in OrgChartHelper.GetParents(node))
			{
				if (nodes.Contains(n))
				{
					var connections = OrgChartHelper.GetAllConnections(node, n);
					foreach (var connection in connections.Cast<Element>())
					{
						connection.IsVisible = orgProp.IsExpanded;
					}
				}
			}

			OrgChartLayoutEngine.Instance.LayoutTree(container, node);
		}

		private static void ChangeVisible(Element element, bool isVisible)
		{
			element.IsVisible = isVisible;
			var xelement = element as ICompositeDrawingElement;
			if (xelement != null)
			{
				var items = xelement.Elements.GetItemsInTree().OfType<Element>();
				foreach (var item in items)
				{
					item.IsVisible = isVisible;
				}
			}
			// Inside an image group, every member of the group takes the element's visibility.
			if (element.Parent is OrgChartImageGroup)
			{
				foreach (var group in (element.Parent as OrgChartImageGroup).Elements)
				{
					group.IsVisible = isVisible;
				}
			}
		}

		/// <summary>
		/// Toggles only when the current state differs from expand, so calling twice with the same
		/// value changes nothing.
		/// </summary>
		public static void ChangeExpand(IContainer container, INode node, bool expand)
		{
			if (expand != OrgChartHelper.IsExpanded(container, node))
			{
				ChangeExpand(container, node);
			}
		}
	}
}
