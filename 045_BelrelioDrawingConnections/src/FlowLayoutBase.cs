/*
 * Shared graph bookkeeping for the layouts. CollectNodes gathers connected nodes,
 * BuildConnectionMatrix records directed links between them and counts each node's incoming links,
 * and TopologicSort turns those counts into layers. NormalizeConnections and GetFullBounds prepare
 * the drawing before derived classes set node positions. Positions in Nodes serve as node
 * identities in the matrix and in layout grids, so CollectNodes must run before
 * BuildConnectionMatrix.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
  public abstract class FlowLayoutBase
  {
    List<INode> nodes;
    int[,] connectionMatrix;
    int[] inConnectionCount;

    protected ReadOnlyCollection<INode> Nodes { get; private set; }

    protected void CollectNodes(IEnumerable<IDrawingElement> elements)
    {
      nodes = new List<INode>();
      CollectNodesCore(elements);
      Nodes = new ReadOnlyCollection<INode>(nodes);
    }

    /// <summary>
    /// Walks composite elements depth first. Only nodes with at least one connector are kept, so
    /// unconnected figures stay out of any layout.
    /// </summary>
    void CollectNodesCore(IEnumerable<IDrawingElement> elements)
    {
      foreach (IDrawingElement element in elements)
      {
        var n = element as INode;
        if (n != null && n.Connectors.Count > 0)
          nodes.Add(n);

        var composite = element as ICompositeDrawingElement;
        if (composite != null)
          CollectNodesCore(composite.Elements);
      }
    }

    /// <summary>
    /// Marks i to j when a connection starts on node i and ends on node j. Duplicate links between
    /// the same pair set the cell and increment inConnectionCount only once, so the two agree.
    /// </summary>
    protected void BuildConnectionMatrix()
    {
      connectionMatrix = new int[Nodes.Count, Nodes.Count];
      inConnectionCount = new int[Nodes.Count];
      for (int i = 0; i < Nodes.Count; i++)
      {
        INode n = Nodes[i];
        foreach (Connector connector in Nodes[i].Connectors)
        {
          // Follows only connectors owned by this node whose connection starts here, so each
          // connection is counted once, from its start node.
          if (connector.Master == n)
          {
            var connection = connector.Slave as IConnection;
            if (connection != null && connection.StartPort == connector.SlavePort)
            {
              Connector anotherConnector = ConnectionHelper.GetConnector(connection.EndPort);
              if (anotherConnector != null)
              {
                var anotherNode = anotherConnector.Master as INode;
                if (anotherNode != null)
                {
                  // An end node that was not collected gives -1, and the link is dropped.
                  int index = Nodes.IndexOf(anotherNode);
                  if (index != -1 && connectionMatrix[i, index] == 0)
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

    protected bool HasConnectionFrom(int fromNodeIndex, int toNodeIndex)
    {
      return connectionMatrix[fromNodeIndex, toNodeIndex] == 1;
    }

    protected ReadOnlyCollection<int> GetInConnectionsArray()
    {
      return new ReadOnlyCollection<int>(inConnectionCount);
    }

    /// <summary>
    /// On each node that has a FigurePort, moves every connection attached to another port onto
    /// that port. Then clears custom routes on all of the node's connections so they follow the new
    /// positions.
    /// </summary>
    protected void NormalizeConnections()
    {
      // Normalize output connections
      foreach (INode node in Nodes)
      {
        if (node.FigurePort != null)
        {
          // Iterates over a copy because disconnecting and reconnecting may change the node's
          // connector list during the loop.
          foreach (Connector c in new List<Connector>(node.Connectors))
          {
            if (c.MasterPort != node.FigurePort && c.Slave is IConnection)
            {
              c.Disconnect();
              ConnectionHelper.Connect(node.FigurePort, c.SlavePort);
            }
          }
        }
        // Reset connector layout
        foreach (Connector conn in node.Connectors)
        {
          var slave = conn.Slave as ISupportConnectionLayout;
          if (slave != null)
            slave.ResetCustomRoute();
        }
      }
    }

    /// <summary>
    /// Union of all node bounding boxes. The flag keeps Rectangle2D.Empty out of the union; Empty
    /// is returned only when there are no nodes.
    /// </summary>
    protected Rectangle2D GetFullBounds(IContainer container)
    {
      Rectangle2D rect = Rectangle2D.Empty;
      bool b = false;
      foreach (INode node in Nodes)
      {
        Rectangle2D r = container.Resolve<ITransformer>(node).GetLogicalBounds().GetBoundingBox();
        if (!b)
        {
          rect = r;
        }
        else
        {
          rect = r | rect;
        }
        b = true;
      }
      return rect;
    }

    /// <summary>
    /// Layered Kahn sort on a copy of the in-degree counts. A positive count means waiting on
    /// predecessors, 0 means ready, -1 chosen this round and -2 placed. A node that reaches 0
    /// during a round waits for the next one, so A to B to C gives the layers [A], [B], [C]. When
    /// no node is ready, a cycle blocks the rest, and the first unplaced node is forced into the
    /// layer to break it.
    /// </summary>
    public List<List<INode>> TopologicSort()
    {
      List<List<INode>> layers = new List<List<INode>>();
      int[] incon = GetInConnectionsArray().ToArray();
      int visitedCount = 0;

      while (visitedCount != Nodes.Count)
      {
        var layer = new List<INode>();
        layers.Add(layer);

        bool noZero = false;
        for (int i = 0; i < Nodes.Count; i++)
        {
          if (incon[i] == 0)
          {
            incon[i] = -1;
            noZero = true;
          }
        }

        if (!noZero)
        {
          for (int i = 0; i < Nodes.Count; i++)
          {
            if (incon[i] != -2)
            {
              incon[i] = -1;
              break;
            }
          }
        }

        for (int i = 0; i < Nodes.Count; i++)
        {
          if (incon[i] == -1)
          {
            layer.Add(Nodes[i]);
            for (int j = 0; j < Nodes.Count; j++)
            {
              // The greater-than-zero test stops chosen and placed nodes from being counted down
              // into another state.
              if (HasConnectionFrom(i, j) && incon[j] > 0)
              {
                incon[j]--;
              }
            }
            incon[i] = -2;
            visitedCount++;
          }
        }
      }

      return layers;
    }
  }
}
