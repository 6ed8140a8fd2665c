/*
 * Supplies the node model for flow layouts: gathers connectable nodes from a tree of drawing
 * elements, records which node connects to which in a matrix with per-node incoming counts, and
 * sorts nodes into layers. CollectNodes must run before BuildConnectionMatrix, and both before
 * HasConnectionFrom, TopologicSort or the bounds and normalisation helpers. Matrix indices are
 * positions in Nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    public abstract class FlowLayoutBase
    {
        /// <summary>
        /// Read-only view over nodes, so subclasses see the collected list but cannot add to it.
        /// </summary>
        protected ReadOnlyCollection<INode> Nodes { get; private set; }

        private List<INode> nodes;
        private int[,] connectionMatrix;
        private int[] inConnectionCount;

        protected void CollectNodes(IEnumerable<IDrawingElement> elements)
        {
            nodes = new List<INode>();
            CollectNodesCore(elements);
            Nodes = new ReadOnlyCollection<INode>(nodes);
        }

        /// <summary>
        /// Walks composite elements depth first and adds an element before its children. An element
        /// that is both a node and composite is added and also descended into. Nodes with no
        /// connectors are left out.
        /// </summary>
        private void CollectNodesCore(IEnumerable<IDrawingElement> elements)
        {
            foreach (var el in elements)
            {
                var node = el as INode;
                if (node != null && node.Connectors.Count > 0)
                {
                    nodes.Add(node);
                }
                var compositeDrawingElement = el as ICompositeDrawingElement;
                if (compositeDrawingElement != null)
                {
                    CollectNodesCore(compositeDrawingElement.Elements);
                }
            }
        }

        /// <summary>
        /// Records an edge from node i to node j when one of i's connectors has i as master and
        /// holds a connection by its start port, and that connection's end port is attached to a
        /// connector mastered by j. Targets outside Nodes are ignored, and a connection from a node
        /// to itself counts as an in-connection of that node.
        /// </summary>
        protected void BuildConnectionMatrix()
        {
            connectionMatrix = new int[Nodes.Count, Nodes.Count];
            inConnectionCount = new int[Nodes.Count];

            for (int i = 0; i < Nodes.Count; i++)
            {
                var currenNode = Nodes[i];
                foreach (var connector in Nodes[i].Connectors)
                {
                    if (connector.Master == currenNode)
                    {
                        var connection = connector.Slave as IConnection;

                        if (connection != null && connection.StartPort == connector.SlavePort)
                        {
                            var targetConnector = connection.EndPort.GetConnector();

                            if (targetConnector != null)
                            {
                                var targetNode = targetConnector.Master as INode;

                                if (targetNode != null)
                                {
                                    // IndexOf scans the list, so each connection costs time linear
                                    // in the node count.
                                    int index = Nodes.IndexOf(targetNode);
                                    if (index != -1)
                                    {
                                        // Duplicate connections set the matrix to 1 only once and
                                        // add to the in-count only once, so the two agree.
                                        if (connectionMatrix[i, index] == 0)
                                        {
                                            connectionMatrix[i, index] = 1;
                                            inConnectionCount[index]++;
                                        }
                                    }

                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Valid only after BuildConnectionMatrix; both indices are positions in Nodes.
        /// </summary>
        protected bool HasConnectionFrom(int fromNodeIndex, int toNodeIndex)
        {
            return connectionMatrix[fromNodeIndex, toNodeIndex] == 1;
        }

        /// <summary>
        /// Return read only array {input_count_for_0 , input_count_for_1 , ... }
        /// </summary>
        protected ReadOnlyCollection<int> GetInConnectionsArray()
        {
            // Wraps the live array without copying, so a caller that changes counts must copy it
            // first, as TopologicSort does.
            return new ReadOnlyCollection<int>(inConnectionCount);
        }

        protected void NormalizeConnections()
        {
            foreach (var node in Nodes)
            {
                if (node.FigurePort != null)
                {
                    // Loops over a snapshot, since the body disconnects and reconnects this node's
                    // connectors.
                    foreach (var connector in new List<Connector>(node.Connectors))
                    {
                        // Connectors already on the figure port, and those whose slave is not a
                        // connection, stay where they are.
                        if (connector.MasterPort != node.FigurePort && connector.Slave is IConnection)
                        {
                            connector.Disconnect();
                            node.FigurePort.Connect(connector.SlavePort);
                        }
                    }
                }

                // Custom routes are reset for every node's attached connections, whether or not
                // the node has a figure port.
                foreach(var c in node.Connectors)
                {
                    if (c.Slave is ISupportConnectionLayout s)
                    {
                        s.ResetCustomRoute();
                    }
                }
            }
        }

        protected Rectangle2D GetFullBounds(IContainer container)
        {
            Rectangle2D fullBB = Rectangle2D.Empty;

            // Despite its name, first becomes true after the first node: the first box seeds the
            // union, so Rectangle2D.Empty is never merged in. With no nodes, Empty is returned.
            bool first = false;

            foreach (var n in Nodes)
            {
                var b = container.Resolve<ITransformer>(n);
                var nodeBB = b.GetLogicalBounds().GetBoundingBox();

                if (!first)
                {
                    fullBB = nodeBB;
                }
                else
                {
                    fullBB = nodeBB | fullBB;
                }

                first = true;
            }

            return fullBB;
        }


        /// <summary>
        /// Layers nodes by incoming counts kept in tempInConnections. Zero or more counts remaining
        /// incoming edges, -1 marks a node chosen for the current layer, and -2 or below marks a
        /// placed node. All zero-count nodes are marked before any is removed, so a node freed by
        /// this layer waits for the next. If a cycle leaves no zero count, the lowest-index
        /// remaining node is forced into a layer alone: A to B plus B to A yields [A], [B]. Each
        /// pass places at least one node; no nodes give an empty list.
        /// </summary>
        public List<List<INode>> TopologicSort()
        {
            List<List<INode>> layers = new List<List<INode>>();

            // Current node in-connections
            int[] tempInConnections = GetInConnectionsArray().ToArray();

            int nodesSorted = 0;
            while (nodesSorted != Nodes.Count)
            {
                var layerNodes = new List<INode>();
                layers.Add(layerNodes);

                bool layerIsFound = false;
                for (int i = 0; i < Nodes.Count; i++) 
                {
                    if (tempInConnections[i] == 0)
                    {
                        tempInConnections[i] = -1;
                        layerIsFound = true;
                    }
                }

                if (!layerIsFound)
                {
                    for (int i = 0; i < Nodes.Count; i++)
                    {
                        if (tempInConnections[i] >= 0)
                        {
                            tempInConnections[i] = -1;
                            break;
                        }
                    }
                }
               
                for (int i = 0; i < Nodes.Count; i++)
                {
                    if (tempInConnections[i] == -1)
                    {
                        layerNodes.Add(Nodes[i]);

                        // Delete all connections from node to all other nodes
                        for (int j = 0; j < Nodes.Count; j++)
                        {
                            if (HasConnectionFrom(i,j))
                            {
                                tempInConnections[j]--;
                            }
                        }

                        tempInConnections[i] = -2;

                        nodesSorted += 1;
                    }

                }


            }
            
            return layers;
        }

    }
}
