/*
 * Maintains and lays out org-chart trees whose nodes are linked by connection elements. A node's
 * port is the master side of a connector, and a connection's start or end port is the slave side.
 * Parent and child lists are read on demand by walking from a node port, through a connection, to
 * the node at the connection's other end. Helpers build child, parent and subtree lists, add and
 * remove links, and keep each node at one parent with no loop in its parent chain.
 * OrgChartLayoutEngine walks a tree recursively, picks a layout algorithm for each node from its
 * resolved properties, and moves elements through transformers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Serialization;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Holds no state apart from the auto-connect flag, so every relation query walks the
    /// connectors again and reflects any change made since the last call.
    /// </summary>
    public static class OrgChartHelper
    {
        /// <summary>
        /// For each connector on which this port is the master, follows the slave port to a
        /// connection element. With needParent false, the slave must be the connection's StartPort,
        /// and the node attached at EndPort is returned. With needParent true, the slave must be
        /// the EndPort, and the StartPort's node is returned. Duplicates are kept.
        /// </summary>
        private static List<INode> GetNeighbor(ConnectionPort port, bool needParent)
        {
            List<INode> result = new List<INode>();

            foreach (Connector connector in ConnectionHelper.GetConnectorList(port))
            {
                if (connector == null)
                {
                    continue;
                }

                // Only connectors that this port drives as master lead to a connection; connectors
                // where the port itself is the slave are skipped.
                if (connector.MasterPort != port)
                {
                    continue;
                }

                ConnectionPort port2 = connector.SlavePort;
                if (port2 == null)
                {
                    continue;
                }

                if (port2.Owner == null)
                {
                    continue;
                }

                if (!(port2.Owner is IConnection connection))
                {
                    continue;
                }

                // Worked case: needParent=false and port2 is the StartPort give contition1=true
                // and contition2=true, so the walk continues to EndPort. If port2 is the EndPort,
                // contition1 is false and the connector is skipped.
                bool contition1 = (connection.StartPort == port2) || needParent;
                bool contition2 = (connection.EndPort == port2) || !needParent;
                if (!contition1)
                {
                    continue;
                }

                if (!contition2)
                {
                    continue;
                }

                ConnectionPort port3 = needParent ? connection.StartPort : connection.EndPort;
                // The far connection port is itself a slave, and the master port of its connector
                // belongs to the neighbouring node.
                Connector connector2 = ConnectionHelper.GetConnector(port3);
                if (connector2 == null)
                {
                    continue;
                }

                ConnectionPort port4 = connector2.MasterPort;
                if (port4 == null)
                {
                    continue;
                }

                if (port4.Owner == null)
                {
                    continue;
                }

                if (port4.Owner is INode node)
                {
                    result.Add(node);
                }
            }

            return result;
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
        /// Concatenates results over all known ports without removing duplicates, so a node linked
        /// through two ports or two connections appears twice. A null element yields an empty list.
        /// </summary>
        private static List<INode> GetNeighbors(INode element, bool needParent)
        {
            List<INode> result = new List<INode>();
            if (element is null)
            {
                return result;
            }

            foreach (ConnectionPort port in element.GetKnownPorts())
            {
                result.AddRange(GetNeighbor(port, needParent));
            }

            return result;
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
        /// Depth-first preorder of descendants, excluding element itself. The visited set is shared
        /// through the recursion, so cycles stop and a node reachable by two paths is listed once.
        /// Example: A-&gt;B, A-&gt;C, B-&gt;D gives [B, D, C].
        /// </summary>
        public static List<INode> GetSubtree(INode element, HashSet<INode> visited = null)
        {
            visited ??= new HashSet<INode>();

            if (visited.Contains(element))
            {
                return new List<INode>();
            }

            visited.Add(element);
            
            List<INode> children = GetChildren(element);
            List<INode> result = new List<INode>();
            foreach (INode child in children)
            {
                if (visited.Contains(child))
                {
                    continue;
                }

                result.Add(child);
                result.AddRange(GetSubtree(child, visited));
            }

            return result;
        }

        /// <summary>
        /// Same walk as GetSubtree, but it only descends into children whose resolved IsExpanded is
        /// true. Collapsed children are listed without their descendants. A null element returns an
        /// empty list.
        /// </summary>
        public static List<INode> GetExpandSubtree(IContainer container, INode element, HashSet<INode> visited = null)
        {
            visited ??= new HashSet<INode>();

            if (element == null || visited.Contains(element))
            {
                return new List<INode>();
            }

            visited.Add(element);

            List<INode> children = GetChildren(element);
            List<INode> result = new List<INode>();
            foreach (INode child in children)
            {
                if (visited.Contains(child))
                {
                    continue;
                }

                result.Add(child);
                if (IsExpanded(container, child))
                {
                    result.AddRange(GetExpandSubtree(container, child, visited));
                }
                else
                {
                    // Marking the collapsed child as visited stops it from being listed a second
                    // time if another path reaches it.
                    visited.Add(child);
                }
            }

            return result;
        }

        /// <summary>
        /// Backed by a static field that starts as true and is shared by every caller in the
        /// process.
        /// </summary>
        public static bool IsFigureAutoConnectMode 
        {
            get => isFigureAutoConnectMode; 
            set => isFigureAutoConnectMode = value; 
        }

        /// <summary>
        /// Returns the first connection element that has a connector on some port of element1 and
        /// on some port of element2, that is, a slave owner they share. Direction is ignored, so
        /// either node may be the parent. Returns null if none is found.
        /// </summary>
        public static IConnection GetConnection(INode element1, INode element2)
        {
            foreach (ConnectionPort port1 in element1.GetKnownPorts())
            {
                foreach (Connector connector1 in ConnectionHelper.GetConnectorList(port1))
                {
                    foreach (ConnectionPort port2 in element2.GetKnownPorts())
                    {
                        foreach (Connector connector2 in ConnectionHelper.GetConnectorList(port2))
                        {
                            if (connector1.SlavePort.Owner == connector2.SlavePort.Owner)
                            {
                                if (connector1.SlavePort.Owner is IConnection connection)
                                {
                                    return connection;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Lazy iterator with the same matching as GetConnection. It runs only when enumerated, so
        /// connector changes made before enumeration affect what it yields.
        /// </summary>
        public static IEnumerable<IConnection> GetAllConnections(INode element1, INode element2)
        {
            foreach (ConnectionPort port1 in element1.GetKnownPorts())
            {
                foreach (Connector connector1 in ConnectionHelper.GetConnectorList(port1))
                {
                    foreach (ConnectionPort port2 in element2.GetKnownPorts())
                    {
                        foreach (Connector connector2 in ConnectionHelper.GetConnectorList(port2))
                        {
                            if (connector1.SlavePort.Owner == connector2.SlavePort.Owner)
                            {
                                if (connector1.SlavePort.Owner is IConnection connection)
                                {
                                    yield return connection;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each connection shared by the two nodes, in either direction, detaches both
        /// connectors. It then removes the connection element from its parent's Elements, so the
        /// connection also disappears from the drawing.
        /// </summary>
        public static void Disconnect(INode element1, INode element2)
        {
            foreach (ConnectionPort port1 in element1.GetKnownPorts())
            {
                foreach (Connector connector1 in ConnectionHelper.GetConnectorList(port1))
                {
                    foreach (ConnectionPort port2 in element2.GetKnownPorts())
                    {
                        foreach (Connector connector2 in ConnectionHelper.GetConnectorList(port2))
                        {
                            if (connector1.SlavePort.Owner == connector2.SlavePort.Owner)
                            {
                                IConnectable slave = connector1.SlavePort.Owner;
                                ConnectionHelper.Disconnect(connector1);
                                ConnectionHelper.Disconnect(connector2);
                                if (slave.Parent != null)
                                {
                                    slave.Parent.Elements.Remove(slave);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when either argument is not an INode; otherwise it uses the typed
        /// overload.
        /// </summary>
        public static bool TryConnect(object parent, object child, IConnection connection)
        {
            if (!(parent is INode pElemnet && child is INode cElement))
            {
                return false;
            }

            return TryConnect(pElemnet, cElement, connection);
        }

        /// <summary>
        /// Attaches connection.StartPort to the parent's FigurePort and connection.EndPort to the
        /// child's FigurePort, which is the orientation GetNeighbor reads as parent to child.
        /// AddConnectionFlush then trims other parents and cycles. If either FigurePort is null it
        /// returns false, and the earlier Disconnect stays in effect.
        /// </summary>
        public static bool TryConnect(INode parent, INode child, IConnection connection)
        {
            // Removes an existing link between the pair first, so the pair ends up joined by only
            // the new connection.
            if (GetParents(child).Contains(parent))
            {
                Disconnect(parent, child);
            }

            ConnectionPort startPort = parent.FigurePort;
            ConnectionPort endPort = child.FigurePort;
            if (startPort != null && endPort != null)
            {
                ConnectionHelper.Connect(startPort, connection.StartPort);
                ConnectionHelper.Connect(endPort, connection.EndPort);
                AddConnectionFlush(child, parent);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unites root's box with the boxes of its descendants, using the |= operator, but descends
        /// only below expanded nodes. A collapsed node adds its own box and none of its children.
        /// </summary>
        public static Rectangle2D GetTreeBoundingBox(IContainer container, INode root, HashSet<object> visited = null)
        {
            visited ??= new HashSet<object>();

            Rectangle2D result = root.GetBoundingBox();

            if (visited.Contains(root))
            {
                return result;
            }

            visited.Add(root);

            if (IsExpanded(container, root))
            {
                foreach (INode node in GetChildren(root))
                {
                    if (visited.Contains(node))
                    {
                        continue;
                    }

                    result |= GetTreeBoundingBox(container, node, visited);
                }
            }

            // Removing root again means visited guards only the current path against cycles. A
            // node reached by two paths is added twice, which does not change a union.
            visited.Remove(root);
            return result;
        }

        /// <summary>
        /// An element inside an IOrgChartImageGroup is moved through the group's transformer, so
        /// the whole group moves together.
        /// </summary>
        public static ITransformer GetTransformer(IContainer container, IDrawingElement element)
        {
            if (element.Parent is IOrgChartImageGroup)
            {
                element = element.Parent;
            }

            return container.Resolve<ITransformer>(element);
        }

        /// <summary>
        /// An empty list passes, because All returns true for no elements.
        /// </summary>
        public static bool CheckInvariant(List<INode> elements)
        {
            return elements.All(CheckInvariant);
        }

        /// <summary>
        /// The invariant is: at most one parent, and a chain of first parents that never returns to
        /// element or to any node already on the chain.
        /// </summary>
        public static bool CheckInvariant(INode element)
        {
            var parents = GetParents(element);
            if (parents.Count > 1)
            {
                return false;
            }

            if (parents.Count == 1)
            {
                HashSet<INode> was = new HashSet<INode> { element };
                if (!CheckInvariantDfs(parents[0], was))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Example: A's parent is B and B's parent is A. CheckInvariant(A) starts with was={A},
        /// visits B, then meets A again and returns false.
        /// </summary>
        private static bool CheckInvariantDfs(INode element, HashSet<INode> was)
        {
            if (was.Contains(element))
            {
                return false;
            }

            was.Add(element);
            var parents = GetParents(element);
            if (parents.Count > 1)
            {
                return false;
            }

            if (parents.Count == 1)
            {
                if (!CheckInvariantDfs(parents[0], was))
                {
                    return false;
                }
            }

            return true;
        }   

        /// <summary>
        /// Nodes are fixed in list order, and each fix may disconnect links that later nodes in the
        /// list depend on.
        /// </summary>
        public static void FixInvariant(List<INode> elements)
        {
            foreach (INode node in elements)
            {
                FixInvariant(node);
            }
        }

        /// <summary>
        /// Keeps only the last parent in the list and disconnects the others, then walks up from
        /// that parent to cut any loop back into the chain.
        /// </summary>
        public static void FixInvariant(INode element)
        {
            var parents = GetParents(element);
            if (parents.Count > 1)
            {
                // The loop stops at Count-1, so parents.Last() survives and is used below.
                for (int i = 0; i < parents.Count - 1; i++)
                {
                    Disconnect(element, parents[i]);
                }
            }

            if (parents.Count > 0)
            {
                HashSet<INode> was = new HashSet<INode>{element};
                FixInvariantDfs(parents.Last(), element, was);
            }
        }

        /// <summary>
        /// Walks up the parent chain. When parent is already in was, the link parent-&gt;child
        /// closes a loop and is removed. Example: A parent of B, B of C, C of A. FixInvariant(A)
        /// walks C, then B, meets A, and cuts the link from A to B. An ancestor with several
        /// parents is handed to FixInvariant, which restarts with a fresh was set.
        /// </summary>
        private static void FixInvariantDfs(INode parent, INode child, HashSet<INode> was)
        {
            if (was.Contains(parent))
            {
                Disconnect(parent, child);
                return;
            }

            was.Add(parent);
            var uncles = GetParents(parent);
            if (uncles.Count > 1)
            {
                FixInvariant(parent);
                return;
            }

            if (uncles.Count == 1)
            {
                FixInvariantDfs(uncles[0], parent, was);
            }
        }

        /// <summary>
        /// Makes parent the only parent of child and breaks any loop this link created. Example: X
        /// parent of Q, Q parent of P, and now P parent of X. The walk goes P, then Q, reaches X,
        /// and removes X-&gt;Q, so the new link is kept.
        /// </summary>
        public static void AddConnectionFlush(INode child, INode parent)
        {
            // Despite its name, this list holds the child's parents.
            var children = GetParents(child);
            if (children.Count > 1)
            {
                foreach (INode node in children)
                {
                    if (node != parent)
                    {
                        Disconnect(child, node);
                    }
                }
            }

            // Seeding was with child makes the upward walk stop and cut as soon as the chain
            // returns to child.
            HashSet<INode> was = new HashSet<INode> { child };
            FixInvariantDfs(parent, child, was);
        }

        /// <summary>
        /// Reads the expanded flag from the org-chart properties resolved for element in this
        /// container.
        /// </summary>
        public static bool IsExpanded(IContainer container, IDrawingElement element)
        {
            return container.Resolve<IOrgChartProperties>(element).IsExpanded;
        }

        private static bool isFigureAutoConnectMode = true;
    }

    /// <summary>
    /// Adds a cap on the number of overlap-removal rounds to the tree layout arguments.
    /// </summary>
    internal class SoftHierarchyGraphLayoutAlgoArgs : TreeGraphLayoutAlgoArgs
    {
        public int MaxIterationCount { get; set; }

        public SoftHierarchyGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection direction, double mainDirectionIndent, double secondDirectionIndent, int maxIterationCount) : base(direction, mainDirectionIndent, secondDirectionIndent)
        {
            MaxIterationCount = maxIterationCount;
        }
    }

    /// <summary>
    /// Post-processes a tree layout in two passes. The first pass visits vertices in topSort order,
    /// pushes children away along the main direction, and aligns only-children under their parent.
    /// The second pass repeatedly pushes overlapping vertex pairs apart along the second direction.
    /// </summary>
    internal class SoftHierarchyGraphLayoutAlgo : TreeGraphLayoutAlgo<SoftHierarchyGraphLayoutAlgoArgs>
    {
        public override SoftHierarchyGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            return new SoftHierarchyGraphLayoutAlgoArgs(TreeGraphLayoutAlgoDirection.TopToBottom, GraphLayoutAlgoArgs.DefaultIndent, GraphLayoutAlgoArgs.DefaultIndent, 20);
        }

        public override void InnerLayout(Graph graph, SoftHierarchyGraphLayoutAlgoArgs args)
        {
            // Edges flagged in isFakeEdge are ignored in both the count and the spacing.
            for (int i = 0; i < n; i++)
            {
                Vertex v = vl[topSort[i]];
                int cnt = 0;
                Vertex? vv = null;
                foreach (Vertex u in v.OutgoingEdges)
                {
                    if (!isFakeEdge[v.Num, u.Num])
                    {
                        cnt++;
                        vv = u;
                        // len is the gap along mainDir minus both half-sizes and the indent.
                        // Example with mainDir=(0,1): v at 0 with size 40, u at 40 with size 20,
                        // indent 20 gives 40-20-10-20=-10, so u shifts 10 further along mainDir.
                        var len = (u.Point - v.Point) * mainDir - v.Size[direction] / 2 - u.Size[direction] / 2 - args.MainDirectionIndent;
                        if (len < 0)
                        {
                            u.Point -= mainDir * len;
                        }
                    }
                }
                // Alignment applies only when v has exactly one real child and that child has
                // exactly one real parent; otherwise shared children would be pulled by several
                // parents.
                if (cnt == 1)
                {
                    if (vv is not null && ParentCount(vv) == 1)
                    {
                        var len = v.Point - vv.Point;
                        if (Math.Abs(len[direction2]) < v.Size[direction2] / 2 + vv.Size[direction2] / 2 + args.SecondDirectionIndent)
                        {
                            // Keeps vv's main-direction coordinate and copies v's second-direction
                            // coordinate, centring the child on its parent.
                            vv.Point = new(direction, vv.Point[direction], v.Point[direction2]);
                        }
                    }
                }
            }
            // Each round checks every vertex pair and stops early when a round finds no overlap.
            // Overlaps can remain after MaxIterationCount rounds, which defaults to 20.
            for (int it = 0; it < args.MaxIterationCount; it++)
            {
                bool isFound = false;
                for (int i = 0; i < n; i++)
                {
                    for (int j = i + 1; j < n; j++)
                    {
                        if (IsCross(i, j))
                        {
                            CrossFix(i, j, args);
                            isFound = true;
                        }
                    }
                }
                if (!isFound)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Counts incoming edges not flagged in isFakeEdge.
        /// </summary>
        private int ParentCount(Vertex u)
        {
            return u.IncomingEdges.Count(v => !isFakeEdge[v.Num, u.Num]);
        }

        /// <summary>
        /// Orders the pair by its projection on mainDir2, so v1 comes first, then computes the
        /// shortfall dlt of the required gap along direction2 and splits it evenly between both
        /// vertices. Example: sizes 100 and 60, indent 20, distance 50 gives dlt=50+30+20-50=50, so
        /// each moves 25 apart.
        /// </summary>
        private void CrossFix(int i, int j, SoftHierarchyGraphLayoutAlgoArgs args)
        {
            Vertex v1 = vl[i];
            Vertex v2 = vl[j];
            if (v1.Point * mainDir2 > v2.Point * mainDir2)
            {
                (v1, v2) = (v2, v1);
            }
            double dlt = v1.Size[direction2] / 2 + v2.Size[direction2] / 2 + args.SecondDirectionIndent - Math.Abs(v2.Point[direction2] - v1.Point[direction2]);
            if (dlt > 0)
            {
                v1.Point -= new Vector2D(direction, 0, dlt / 2);
                v2.Point += new Vector2D(direction, 0, dlt / 2);
            }
        }

        /// <summary>
        /// Strict axis-aligned overlap test on centres and sizes, with no indent. Boxes that only
        /// touch do not count as crossing.
        /// </summary>
        private bool IsCross(int i, int j)
        {
            Vertex v1 = vl[i];
            Vertex v2 = vl[j];
            if (Math.Abs(v1.Point.X - v2.Point.X) < (v1.Size.X + v2.Size.X) / 2)
            {
                return Math.Abs(v1.Point.Y - v2.Point.Y) < (v1.Size.Y + v2.Size.Y) / 2;
            }
            return false;
        }
    }

    /// <summary>
    /// Maps the four layout sides to ports, box points, axes and signs for the layout code.
    /// </summary>
    public static class OrgChartDirectionHelper
    {
        public static ConnectionPoint GetPort(INode element, OrgChartLayoutDirection direction)
        {
            switch (direction)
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
                    // Any value other than the four sides throws.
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
        /// Left and Right map to Horizontal; every other value, including unknown ones, maps to
        /// Vertical.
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
        /// Left and Top give -1; all other values give +1.
        /// </summary>
        public static int GetDirectionSign(OrgChartLayoutDirection direction)
        {
            switch (direction)
            {
                case OrgChartLayoutDirection.Left:
                case OrgChartLayoutDirection.Top:
                    return -1;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Applying the mapping twice gives the opposite side, for example Left to Bottom to Right.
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
        /// Compares the parent and child centres along the axis of childPort. If the child's offset
        /// sign differs from childPort's sign, the childPort side is used; otherwise the opposite
        /// side is used. Example: with childPort=Top and the child centre at a larger Y, sign +1
        /// differs from -1, so the child's Top point is chosen. Equal centres fall back to the side
        /// opposite layoutDirection.
        /// </summary>
        public static ConnectionPoint GetAutoConnectionPoint(INode parent, INode child, OrgChartLayoutDirection layoutDirection, OrgChartLayoutDirection childPort)
        {
            OrgChartLayoutDirection side1 = childPort;
            OrgChartLayoutDirection side2 = GetInvertDirection(childPort);

            Direction direction = GetStandartDirection(childPort);
            Rectangle2D rect1 = parent.GetBoundingBox();
            Vector2D point1 = rect1.Center;
            Rectangle2D rect2 = child.GetBoundingBox();
            Vector2D point2 = rect2.Center;
            int sign = Math.Sign(point2[direction] - point1[direction]);
            if (sign == 0)
            {
                return GetPort(child, GetInvertDirection(layoutDirection));
            }
            if (sign != GetDirectionSign(side1))
            {
                return GetPort(child, side1);
            }
            else
            {
                return GetPort(child, side2);
            }
        }
    }

    /// <summary>
    /// Pairs an element rectangle with its transformer; Size is always read from the current Rect.
    /// </summary>
    [ExcludeDocumentation]
    internal class OrgChartLayoutData
    {
        public Rectangle2D Rect { get; set; }
        public ITransformer Transformer { get; set; }

        public Vector2D Size => Rect.Size;
        public OrgChartLayoutData(Rectangle2D rect, ITransformer transformer)
        {
            Rect = rect;
            Transformer = transformer;
        }
    }

    public static class NodeExtensions 
    {
        // auto port methods
        private static ConnectionPoint GetBestConnectionPoint(this INode element, Func<Vector2D, Vector2D, bool> comparator)
        {
            // p holds the best candidate so far, and comparator(a, b) returning true means a beats
            // b. PointPorts offer their single point. EllipsePorts are sampled at 24 angles, 0 to
            // 345 in steps of 15. Other port kinds are ignored, and p stays null when no candidate
            // exists.
            ConnectionPoint? p = null;
            foreach (ConnectionPort? port in element.GetKnownPorts())
            {
                if (port is PointPort pointPort)
                {
                    if (p == null || comparator(pointPort.Point, p.GetPoint()))
                    {
                        p = new ConnectionPoint(pointPort, null);
                    }
                }
                else if (port is EllipsePort ellipsePort)
                {
                    for (int i = 0; i < 360; i += 15)
                    {
                        EllipsePortParameter parameter = new EllipsePortParameter((double)i);
                        ConnectionPoint tmp = new ConnectionPoint(ellipsePort, parameter);
                        if (p == null || comparator(tmp.GetPoint(), p.GetPoint()))
                        {
                            p = tmp;
                        }
                    }
                }
            }

            return p!;
        }

        /// <summary>
        /// Picks the point with the smallest X; the comparators are strict, so ties keep the first
        /// candidate found.
        /// </summary>
        public static ConnectionPoint GetLeftConnectionPoint(this INode element) 
        {
            return element.GetBestConnectionPoint((a, b) => a.X < b.X);
        }

        public static ConnectionPoint GetRightConnectionPoint(this INode element)
        {
            return element.GetBestConnectionPoint((a, b) => a.X > b.X);
        }

        public static ConnectionPoint GetTopConnectionPoint(this INode element)
        {
            return element.GetBestConnectionPoint((a, b) => a.Y < b.Y);
        }

        public static ConnectionPoint GetBottomConnectionPoint(this INode element)
        {
            return element.GetBestConnectionPoint((a, b) => a.Y > b.Y);
        }

    }

    /// <summary>
    /// Represents a connection which joins two connectable elements at the given ports.
    /// </summary>
    [StoredClass("Connections.Connector")]
    public sealed class Connector : ISupportDeserialization
    {
        /// <summary>
        /// master, slave and their port ids are the stored form of the link; MasterPort and
        /// SlavePort are the live ports rebuilt from them in EndDeserialization.
        /// </summary>
        private IConnectable? master;
        private string? masterPortId;
        private ConnectionParameter? masterPortParameter;
        private IConnectable? slave;
        private string? slavePortId;

        /// <summary>
        /// True only between BeginDeserialization and EndDeserialization, and it is the only time
        /// the stored-property setters accept values.
        /// </summary>
        private bool isDeserialization;
        /// <summary>
        /// Used by the deserializer; MasterPort and SlavePort stay unset until EndDeserialization
        /// resolves them.
        /// </summary>
        public Connector()
        {
        }

        /// <summary>
        /// Copies owner and id from each live port so the link can be stored and restored later.
        /// </summary>
        internal Connector(ConnectionPort masterPort, ConnectionPort slavePort, ConnectionParameter? masterPortParameter)
        {
            MasterPort = masterPort;
            master = masterPort.Owner;
            masterPortId = masterPort.Id;
            this.masterPortParameter = masterPortParameter;

            SlavePort = slavePort;
            slave = slavePort.Owner;
            slavePortId = slavePort.Id;
        }


        /// <summary>
        /// Gets or sets the connectable element connected to master port.
        /// </summary>
        [StoredProperty(PropertyStoreMode.Reference)]
        public IConnectable? Master
        {
            get => master;
            set
            {
                CheckAccess();
                master = value!;
            }
        }
        /// <summary>
        /// Gets or sets the identifier of master port.
        /// </summary>
        [StoredProperty]
        public string? MasterPortId
        {
            get => masterPortId;
            set
            {
                CheckAccess();
                masterPortId = value;
            }
        }
        /// <summary>
        /// Gets or sets the additional information about master point of connection.
        /// </summary>
        [StoredProperty]
        public ConnectionParameter? MasterPortParameter
        {
            get => masterPortParameter;
            set
            {
                CheckAccess();
                masterPortParameter = value;
            }
        }

        /// <summary>
        /// Gets or sets the connectable element connected to slave port.
        /// </summary>
        [StoredProperty(PropertyStoreMode.Reference)]
        public IConnectable? Slave
        {
            get => slave;
            set
            {
                CheckAccess();
                slave = value;
            }
        }
        /// <summary>
        /// Gets or sets the identifier of slave port.
        /// </summary>
        [StoredProperty]
        public string? SlavePortId
        {
            get => slavePortId;
            set
            {
                CheckAccess();
                slavePortId = value;
            }
        }

        /// <summary>
        /// Set by the internal constructor or by EndDeserialization.
        /// </summary>
        public ConnectionPort MasterPort { get; private set; }
        public ConnectionPort SlavePort { get; private set; }

        /// <summary>
        /// Throws outside deserialization, so the stored fields change only through the constructor
        /// or the serializer.
        /// </summary>
        private void CheckAccess()
        {
            if (!isDeserialization)
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The master parameter selects the point on the port, for example an angle on an ellipse
        /// port.
        /// </summary>
        public Vector2D GetMasterPoint()
        {
            return MasterPort.GetPoint(MasterPortParameter);
        }

        public double GetMasterDirection()
        {
            return MasterPort.GetDirection(MasterPortParameter);
        }

        /// <summary>
        /// EndDeserialization sets this to true only when both ends are restored.
        /// </summary>
        public bool IsConnected { get; internal set; }

        /// <summary>
        /// Skipped while deserializing, because SlavePort is not resolved until EndDeserialization
        /// runs.
        /// </summary>
        public void UpdateSlave()
        {
            if (!isDeserialization)
                SlavePort.UpdateAsSlave(this);
        }

        #region ISupportDeserialization

        void ISupportDeserialization.BeginDeserialization()
        {
            isDeserialization = true;
        }

        /// <summary>
        /// When both owners were restored, looks up both ports by their ids and marks the link
        /// connected. Otherwise the connector is removed from whichever owner still lists it. The
        /// flag is cleared last, so the setters lock again only after this work is done.
        /// </summary>
        void ISupportDeserialization.EndDeserialization()
        {
            if ((Master != null) && (Slave != null))
            {
                MasterPort = Master.GetPort(MasterPortId);
                SlavePort = Slave.GetPort(SlavePortId);
                IsConnected = true;
            }
            else
            {
                if (Master != null)
                {
                    Master.Connectors.Remove(this);
                }

                if (Slave != null)
                {
                    Slave.Connectors.Remove(this);
                }
            }

            isDeserialization = false;
        }

        #endregion
    }

    /// <summary>
    /// The angle defaults to 0. The setter calls CheckIsNotSealed, so the value can no longer
    /// change once the parameter is sealed. Clone builds a new instance and sets Angle through that
    /// setter.
    /// </summary>
    [StoredClass("Connections.CirclePortParameter")]
    public class CirclePortParameter : ConnectionParameter
    {
        private double angle = 0.0;

        public CirclePortParameter()
        {
        }

        public CirclePortParameter(double angle)
        {
            this.angle = angle;
        }

        /// <summary>
        /// Gets or sets the angle that defines the connection point on the circle.
        /// </summary>
        [StoredProperty]
        public double Angle
        {
            get => angle;
            set
            {
                CheckIsNotSealed();
                angle = value;
            }
        }

        public override Immutable Clone()
        {
            return new CirclePortParameter
            {
                Angle = this.Angle
            };
        }
    }

    [StoredClass("Connections.EllipsePortParameter")]
    public class EllipsePortParameter : CirclePortParameter
    {
        public EllipsePortParameter()
        {
        }

        public EllipsePortParameter(double angle) : base(angle)
        {
        }

        /// <summary>
        /// Overriding Clone keeps the copy an EllipsePortParameter instead of producing the base
        /// type.
        /// </summary>
        public override Immutable Clone()
        {
            return new EllipsePortParameter
            {
                Angle = this.Angle
            };
        }
    }

    /// <summary>
    /// Lays out org-chart subtrees and reorders siblings by moving elements through transformers.
    /// </summary>
    public class OrgChartLayoutEngine
    {
        /// <summary>
        /// Created on first access of Instance, with no locking.
        /// </summary>
        private static OrgChartLayoutEngine instance;
        public static OrgChartLayoutEngine Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OrgChartLayoutEngine();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns without changes when element is on the current path, has no children, or has a
        /// child that is already on the path or is element itself. Otherwise it lays out each child
        /// subtree, runs the algorithm chosen by element's Kind, then lays out the children again.
        /// visited is cleared for element at the end, so it guards only the current path.
        /// </summary>
        public void Layout(IContainer container, INode element, HashSet<object> visited = null)
        {
            visited ??= new HashSet<object>();
            
            if (visited.Contains(element))
            {
                return;
            }

            List<INode> children = OrgChartHelper.GetChildren(element);
            foreach (INode child in children)
            {
                // This return ends layout for the whole node, not just for this child.
                if (visited.Contains(child) || child == element)
                {
                    return;
                }
            }

            if (children.Count == 0) 
            {
                return;
            }

            RefreshLayout(container, children[0]);
            visited.Add(element);
            foreach (INode child in children)
            {
                Layout(container, child, visited);
            }

            var properties = container.Resolve<IOrgChartProperties>(element);
            OrgChartLayoutAlgo algo = GetAlgo(properties.Kind);
            algo.Prepare(element, container, visited);
            algo.Layout();

            foreach (INode child in children)
            {
                Layout(container, child, visited);
            }
            visited.Remove(element);
        }

        /// <summary>
        /// Climbs first parents until it reaches a root, a node already seen, or an invisible
        /// parent, then lays out from there. If the chain leads back to element, final is reset to
        /// element, and the next check stops the climb because element is in was.
        /// </summary>
        public void LayoutTree(IContainer container, INode element)
        {
            HashSet<INode> was = new HashSet<INode>();
            INode final = element;

            while (true)
            {
                was.Add(final);
                var parents = OrgChartHelper.GetParents(final);

                if (parents.Count == 0)
                {
                    break;
                }

                // Only the first parent is followed; other parents are not considered here.
                var parent = parents.First();
                if (parent == element)
                {
                    final = element;
                }

                if (was.Contains(parent) || !parent.IsVisible)
                {
                    break;
                }

                final = parent;
            }

            Layout(container, final);
        }

        /// <summary>
        /// Applies the default scheme to the element's resolved properties, then nudges it through
        /// RefreshLayout.
        /// </summary>
        public void LayoutReset(IContainer container, INode element)
        {
            var properties = container.Resolve<IOrgChartProperties>(element);
            OrgChartScheme.GetDefaultScheme().Apply(properties);
            RefreshLayout(container, element);
        }

        /// <summary>
        /// Moves element delta places among its siblings in the order the parent's algorithm sorts
        /// them, by swapping positions with the sibling at that place. Example: siblings [A, B, C]
        /// and Move(B, -1) swaps the centres of B and A. An index outside the list leaves positions
        /// unchanged, and the tree is laid out again in every case where a parent exists and is
        /// Automated.
        /// </summary>
        public void Move(IContainer container, INode element, int delta)
        {
            List<INode> parents = OrgChartHelper.GetParents(element);
            if (parents.Count == 0)
            {
                return;
            }

            INode parent = parents.First();
            // Only a parent that is Automated takes part; otherwise nothing moves.
            if (parent is not Automated)
            {
                return;
            }

            List<INode> children = OrgChartHelper.GetChildren(parent);
            OrgChartLayoutAlgo algo = GetAlgo(container.Resolve<IOrgChartProperties>(parent).Kind);
            algo.Prepare(parent, container, null);
            algo.Sort(children);
            int index1 = children.IndexOf(element);
            int index2 = index1 + delta;
            if (index1 != -1 && index2 >= 0 && index2 < children.Count)
            {
                Swap(container, element, children[index2]);
            }

            LayoutTree(container, element);
        }

        public void MoveLeft(IContainer container, INode element)
        {
            Move(container, element, -1);
        }

        public void MoveRight(IContainer container, INode element)
        {
            Move(container, element, 1);
        }

        /// <summary>
        /// Returns a new algorithm instance on every call, and null for any kind not listed.
        /// </summary>
        private OrgChartLayoutAlgo GetAlgo(OrgChartLayoutKind kind)
        {
            switch (kind)
            {
                case OrgChartLayoutKind.Parallel:
                    return new ParallelOrgChartLayoutAlgo();
                case OrgChartLayoutKind.Perpendicular:
                    return new PerpendicularOrgChartLayoutAlgo();
                case OrgChartLayoutKind.SideBySide2Column:
                    return new SideBySide2ColumnOrgChartLayoutAlgo();
                case OrgChartLayoutKind.SideBySide4Column:
                    return new SideBySide4ColumnOrgChartLayoutAlgo();
                case OrgChartLayoutKind.Ladder:
                    return new LadderOrgChartLayoutAlgo();
                case OrgChartLayoutKind.Map:
                    return new MapOrgChartLayoutAlgo();
                case OrgChartLayoutKind.Custom:
                    return new CustomOrgChartLayoutAlgo();
                default:
                    return null!;
            }
        }

        /// <summary>
        /// Moves right by 1 and back by 1, leaving the element where it was while still issuing two
        /// moves through its transformer.
        /// </summary>
        private void RefreshLayout(IContainer container, INode element)
        {
            ITransformer transformer = container.Resolve<ITransformer>(element);
            transformer.Move(new Vector2D(1.0, 0.0));
            transformer.Move(new Vector2D(-1.0, 0.0));
        }

        /// <summary>
        /// Exchanges the bounding-box centres of the two elements. Example: centres (0,0) and
        /// (100,0) move the first by +100 and the second by -100. Using GetTransformer means an
        /// element inside an image group moves its whole group.
        /// </summary>
        private static void Swap(IContainer container, INode element1, INode element2)
        {
            ITransformer t1 = OrgChartHelper.GetTransformer(container, element1);
            ITransformer t2 = OrgChartHelper.GetTransformer(container, element2);

            Vector2D p1 = element1.GetBoundingBox().Center;
            Vector2D p2 = element2.GetBoundingBox().Center;

            t1.Move(p2 - p1);
            t2.Move(p1 - p2);
        }
    }
}
