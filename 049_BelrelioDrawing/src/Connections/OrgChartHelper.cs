/*
 * Treats each connection as a parent-to-child link: its start port is attached to the parent
 * node's port and its end port to the child's. It answers tree queries over those links: parents,
 * children, subtrees, expanded subtrees and bounding boxes. It also keeps the rule that a node has
 * at most one parent and that the parent chain has no cycle. TryConnect attaches a new link and
 * then calls AddConnectionFlush to restore that rule by disconnecting conflicting links.
 * OrgChartDirectionHelper turns the four layout directions into node ports, points on a
 * rectangle's sides, axes, signs and rotated or opposite directions. The auto-connect flag is
 * static, so every caller shares it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public static class OrgChartDirectionHelper
    {
        /// <summary>
        /// Any value other than the four sides throws NotImplementedException, and so do the two
        /// methods below that switch on all four sides.
        /// </summary>
        public static ConnectionPoint GetPort(INode element, OrgChartLayoutDirection direction)
        {
            switch(direction)
            {
                case OrgChartLayoutDirection.Left:
                    return element.GetLeftConnectionPoint();
                case OrgChartLayoutDirection.Right:
                    return element.GetRightConnectionPoint();
                case OrgChartLayoutDirection.Top:
                    return element.GetTopConnectionPoint();
                case OrgChartLayoutDirection.Bottom:
                    return element.GetBottomConnectionPoint();
                default:
                    throw new NotImplementedException();
            }
        }

        public static Vector2D GetPointOnBounds(Rectangle2D rectangle, OrgChartLayoutDirection direction)
        {
            switch (direction)
            {
                case OrgChartLayoutDirection.Left:
                    return rectangle.LeftCenter;
                case OrgChartLayoutDirection.Right:
                    return rectangle.RightCenter;
                case OrgChartLayoutDirection.Top:
                    return rectangle.TopCenter;
                case OrgChartLayoutDirection.Bottom:
                    return rectangle.BottomCenter;
                default:
                    throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// Unlike its siblings this never throws: any value other than Left or Right maps to the
        /// vertical axis.
        /// </summary>
        public static Direction GetStandartDirection(OrgChartLayoutDirection direction)
        {
            switch (direction)
            {
                case OrgChartLayoutDirection.Left:
                case OrgChartLayoutDirection.Right:
                    return Direction.Horizontal;
                default:
                    return Direction.Vertical;
            }
        }
        
        /// <summary>
        /// Left and Top give -1, and every other value gives +1; layout code multiplies offsets by
        /// this to step away from the parent on the chosen side.
        /// </summary>
        public static int GetDirectionSign(OrgChartLayoutDirection direction)
        {
            return direction == OrgChartLayoutDirection.Left || direction == OrgChartLayoutDirection.Top ? -1 : 1;
        }
        
        /// <summary>
        /// Rotates the four directions as Left to Bottom, Bottom to Right, Right to Top and Top to
        /// Left.
        /// </summary>
        public static OrgChartLayoutDirection GetRotateDirection(OrgChartLayoutDirection direction)
        {
            switch (direction)
            {
                case OrgChartLayoutDirection.Left:
                    return OrgChartLayoutDirection.Bottom;
                case OrgChartLayoutDirection.Right:
                    return OrgChartLayoutDirection.Top;
                case OrgChartLayoutDirection.Top:
                    return OrgChartLayoutDirection.Left;
                case OrgChartLayoutDirection.Bottom:
                    return OrgChartLayoutDirection.Right;
                default:
                    throw new NotImplementedException();
            }
        }

        public static OrgChartLayoutDirection GetInvertDirection(OrgChartLayoutDirection direction)
        {
            switch (direction)
            {
                case OrgChartLayoutDirection.Left:
                    return OrgChartLayoutDirection.Right;
                case OrgChartLayoutDirection.Right:
                    return OrgChartLayoutDirection.Left;
                case OrgChartLayoutDirection.Top:
                    return OrgChartLayoutDirection.Bottom;
                case OrgChartLayoutDirection.Bottom:
                    return OrgChartLayoutDirection.Top;
                default:
                    throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// Picks the child port on the side facing the parent along childPort's axis. For childPort
        /// Left (horizontal, sign -1), a child right of the parent has z = +1, which is not -1, so
        /// its Left port is returned. A child left of the parent gets its Right port. When the
        /// centres are level on that axis (z = 0), the port opposite the layout direction is used.
        /// </summary>
        public static ConnectionPoint GetAutoConnectionPoint(INode parent, INode child, OrgChartLayoutDirection layoutDirection, OrgChartLayoutDirection childPort)
        {
            var direction = childPort;
            var invertDirection = GetInvertDirection(childPort);
            var standartDirection = GetStandartDirection(childPort);
            var parentTransformer = parent.GetBoundingBox().Center;
            var childTransformer = child.GetBoundingBox().Center;
            var z = Math.Sign(childTransformer[standartDirection] - parentTransformer[standartDirection]);
            if (z == 0)
                return GetPort(child, GetInvertDirection(layoutDirection));
            if (z != GetDirectionSign(direction))
                return GetPort(child, direction);
            return GetPort(child, invertDirection);
        }
    }

    public static class OrgChartHelper
    {
        private static bool isFigureAutoConnectMode = true;
        public static bool IsFigureAutoConnectMode { get { return isFigureAutoConnectMode; } set { isFigureAutoConnectMode = value; } }

        /// <summary>
        /// Follows connectors where this port is master to connections whose slave port sits on
        /// them. For children the slave must be the connection's start, and the node owning the
        /// master of its end port is collected. For parents the slave must be the end, and the
        /// start's node is collected. Several connections between the same pair add the node once
        /// per connection.
        /// </summary>
        private static List<INode> GetNeighbor(ConnectionPort port, bool needParent)
        {
            var neighbor = new List<INode>();
            foreach (var c in port.GetConnectorList())
            {
                if (c != null && c.MasterPort == port)
                {
                    var sp = c.SlavePort;
                    if (sp != null && sp.Owner != null && sp.Owner is IConnection)
                    {
                        var connection = sp.Owner as IConnection;
                        if (connection.StartPort == sp || needParent)
                        {
                            if (!(connection.EndPort != sp && needParent))
                            {
                                var cx = (needParent ? connection.StartPort : connection.EndPort).GetConnector();
                                if (cx != null)
                                {
                                    var mp = cx.MasterPort;
                                    if (mp != null && mp.Owner != null && mp.Owner is INode)
                                        neighbor.Add(mp.Owner as INode);
                                }
                            }
                        }
                    }
                }
            }
            return neighbor;
        }

        public static List<INode> GetChildren(ConnectionPort port)
        {
            return GetNeighbor(port, false);
        }

        public static List<INode> GetParents(ConnectionPort port)
        {
            return GetNeighbor(port, true);
        }

        /// <summary>
        /// A null element gives an empty list; otherwise results from all known ports are
        /// concatenated.
        /// </summary>
        private static List<INode> GetNeighbors(INode element, bool needParent)
        {
            var neighbor = new List<INode>();
            if (element != null)
            {
                foreach (var port in element.GetKnownPorts())
                    neighbor.AddRange(GetNeighbor(port, needParent));
            }
            return neighbor;
        }

        public static List<INode> GetChildren(INode element)
        {
            return GetNeighbors(element, false);
        }

        public static List<INode> GetParents(INode element)
        {
            return GetNeighbors(element, true);
        }
        
        /// <summary>
        /// Returns all descendants in depth-first pre-order, without the element itself. The shared
        /// visited set keeps cycles or nodes reached twice from being listed again.
        /// </summary>
        public static List<INode> GetSubtree(this INode element, HashSet<INode> visited = null)
        {
            if (visited == null)
                visited = new HashSet<INode>();
            if (visited.Contains(element))
                return new List<INode>();
            visited.Add(element);
            var all = GetChildren(element);
            var subtree = new List<INode>();
            foreach (var e in all)
            {
                if (!visited.Contains(e))
                {
                    subtree.Add(e);
                    subtree.AddRange(GetSubtree(e, visited));
                }
            }
            return subtree;
        }
        
        /// <summary>
        /// Like GetSubtree, but a collapsed child is listed without its descendants. It is marked
        /// visited so no other path can expand it later.
        /// </summary>
        public static List<INode> GetExpandSubtree(IContainer container, INode element, HashSet<INode> visited = null)
        {
            if (visited == null)
                visited = new HashSet<INode>();
            if (element == null || visited.Contains(element))
                return new List<INode>();
            visited.Add(element);
            var all = GetChildren(element);
            var subtree = new List<INode>();
            foreach (var e in all)
            {
                if (!visited.Contains(e))
                {
                    subtree.Add(e);
                    if (IsExpanded(container, e))
                        subtree.AddRange(GetExpandSubtree(container, e, visited));
                    else
                        visited.Add(e);
                }
            }
            return subtree;
        }
        
        /// <summary>
        /// Returns the first connection whose slave ports are attached to both nodes, in either
        /// direction, or null if none is found.
        /// </summary>
        public static IConnection GetConnection(INode element1, INode element2)
        {
            foreach (var port1 in element1.GetKnownPorts())
            {
                foreach (var connector1 in port1.GetConnectorList())
                {
                    foreach (var port2 in element2.GetKnownPorts())
                    {
                        foreach (var connector2 in port2.GetConnectorList())
                        {
                            if (connector1.SlavePort.Owner == connector2.SlavePort.Owner &&
                                connector1.SlavePort.Owner is IConnection)
                            {
                                return connector1.SlavePort.Owner as IConnection;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lazily yields every connection joining the two nodes, checking the same condition as
        /// GetConnection.
        /// </summary>
        public static IEnumerable<IConnection> GetAllConnections(INode element1, INode element2)
        {
            foreach (var port1 in element1.GetKnownPorts())
            {
                foreach (var connector1 in port1.GetConnectorList())
                {
                    foreach (var port2 in element2.GetKnownPorts())
                    {
                        foreach (var connector2 in port2.GetConnectorList())
                        {
                            if (connector1.SlavePort.Owner == connector2.SlavePort.Owner &&
                                connector1.SlavePort.Owner is IConnection)
                            {
                                yield return connector1.SlavePort.Owner as IConnection;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every link between the two nodes regardless of direction. It detaches both
        /// connectors and takes the connection out of its parent's element collection. Unlike
        /// GetConnection, any shared slave-port owner matches here, not only an IConnection.
        /// </summary>
        public static void Disconnect(INode element1, INode element2)
        {
            foreach (var port1 in element1.GetKnownPorts())
            {
                foreach (var connector1 in port1.GetConnectorList())
                {
                    foreach (var port2 in element2.GetKnownPorts())
                    {
                        foreach (var connector2 in port2.GetConnectorList())
                        {
                            if (connector1.SlavePort.Owner == connector2.SlavePort.Owner)
                            {
                                var connection = connector1.SlavePort.Owner;
                                connector1.Disconnect();
                                connector2.Disconnect();
                                if (connection.Parent != null)
                                    connection.Parent.Elements.Remove(connection);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without connecting when either argument is not an INode.
        /// </summary>
        public static bool TryConnect(object parent, object child, IConnection connection)
        {
            var p = parent as INode;
            var ch = child as INode;
            return p != null && ch != null && TryConnect(p, ch, connection);
        }

        /// <summary>
        /// An existing link from parent to child is removed first, so the pair doesn't end up with
        /// two links. The parent's figure port takes the connection start and the child's takes the
        /// end, matching how GetParents and GetChildren read direction. If either figure port is
        /// null, the method returns false after that removal has already happened.
        /// </summary>
        public static bool TryConnect(INode parent, INode child, IConnection connection)
        {
            var x = GetParents(child);
            if (x.Contains(parent))
                Disconnect(parent, child);
            var myPort = parent.FigurePort;
            var objPort = child.FigurePort;
            if (myPort != null && objPort != null)
            {
                myPort.Connect(connection.StartPort);
                objPort.Connect(connection.EndPort);
                AddConnectionFlush(child, parent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the root's box with the boxes of its expanded descendants; a collapsed root
        /// contributes only its own box. Each node is removed from visited on the way back, so the
        /// set only guards the current path against cycles. A node reached by two paths is simply
        /// joined twice.
        /// </summary>
        public static Rectangle2D GetTreeBoundingBox(IContainer container, INode root, HashSet<object> visited = null)
        {
            if (visited == null)
                visited = new HashSet<object>();
            var bounds = root.GetBoundingBox();
            if (visited.Contains(root))
                return bounds;
            visited.Add(root);
            if (IsExpanded(container, root))
            {
                foreach (var e in GetChildren(root))
                {
                    if (!visited.Contains(e))
                        bounds |= GetTreeBoundingBox(container, e, visited);
                }
            }
            visited.Remove(root);
            return bounds;
        }

        /// <summary>
        /// An element inside an IOrgChartImageGroup resolves the group's transformer, so moving it
        /// moves the whole group.
        /// </summary>
        public static ITransformer GetTransformer(IContainer container, IDrawingElement element)
        {
            if (element.Parent is IOrgChartImageGroup)
                element = element.Parent;
            return container.Resolve<ITransformer>(element);
        }
        
        /// <summary>
        /// True for an empty list.
        /// </summary>
        public static bool CheckInvariant(List<INode> elements)
        {
            return elements.All(CheckInvariant);
        }
        
        /// <summary>
        /// Holds when the node has at most one parent and every node up its parent chain also has
        /// at most one parent, with no node repeated on that chain.
        /// </summary>
        public static bool CheckInvariant(INode element)
        {
            var parents = GetParents(element);
            if (parents.Count > 1)
                return false;
            if (parents.Count == 1)
            {
                var was = new HashSet<INode>() { element };
                if (!CheckInvariantDfs(parents[0], was))
                    return false;
            }
            return true;
        }

        private static bool CheckInvariantDfs(INode element, HashSet<INode> was)
        {
            if (was.Contains(element))
                return false;
            was.Add(element);
            var parents = GetParents(element);
            if (parents.Count > 1)
                return false;
            if (parents.Count == 1)
                return CheckInvariantDfs(parents[0], was);
            return true;
        }
        
        /// <summary>
        /// Each node is fixed in list order, and a fix can change what later nodes see.
        /// </summary>
        public static void FixInvariant(List<INode> elements)
        {
            foreach (var element in elements)
                FixInvariant(element);
        }
        
        /// <summary>
        /// Keeps only the last parent in GetParents order and disconnects the rest, then walks up
        /// from that parent to break any cycle.
        /// </summary>
        public static void FixInvariant(INode element)
        {
            var parents = GetParents(element);
            if (parents.Count > 1)
            {
                for (int i = 0; i < parents.Count - 1; i++)
                    Disconnect(element, parents[i]);
            }
            if (parents.Count > 0)
            {
                var was = new HashSet<INode> { element };
                FixInvariantDfs(parents.Last(), element, was);
            }
        }
        
        /// <summary>
        /// Walks up the parent chain. If a node already seen comes up again, the link between that
        /// node and the child just below it closed a cycle and is disconnected. An ancestor with
        /// several parents is handed to FixInvariant, which recurses, and the walk stops there.
        /// </summary>
        private static void FixInvariantDfs(INode parent, INode child, HashSet<INode> was)
        {
            if (was.Contains(parent))
            {
                Disconnect(parent, child);
                return;
            }
            was.Add(parent);
            var parents = GetParents(parent);
            if (parents.Count > 1)
            {
                FixInvariant(parent);
                return;
            }
            if (parents.Count == 1)
                FixInvariantDfs(parents[0], parent, was);

        }

        /// <summary>
        /// Keeps the given parent and drops the child's other parents. It then walks up from that
        /// parent to cut a cycle the new link may have closed.
        /// </summary>
        public static void AddConnectionFlush(INode child, INode parent)
        {
            var parents = GetParents(child);
            if(parents.Count > 1)
            {
                foreach(var pr in parents)
                {
                    if(pr != parent)
                    {
                        Disconnect(child, pr);
                    }
                }
            }
            var was = new HashSet<INode> { child };
            FixInvariantDfs(parent, child, was);
        }

        public static bool IsExpanded(IContainer container, IDrawingElement element)
        {
            return container.Resolve<IOrgChartProperties>(element).IsExpanded;
        }
        
    }
}
