/*
 * Lays out nodes in layers taken from a topological sort. Init collects the nodes and their links,
 * and FindLayout groups them into layers. Apply needs FindLayout first: it reattaches connections,
 * then places the layers one after another along the flow direction. Nodes within a layer sit side
 * by side across the flow. Placement starts from the bounding box of the current node positions.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
  [CLSCompliant(false)]
  [Serializable]
  public class FlowLayout : FlowLayoutBase
  {
    List<List<INode>> layers;

    public FlowLayoutDirection FlowDirection { get; set; }
    public double Spacing { get; set; }

    public void Init(IEnumerable<IDrawingElement> elements)
    {
      CollectNodes(elements);
      BuildConnectionMatrix();
    }

    public void FindLayout()
    {
      layers = TopologicSort();
    }

    public void Apply(IContainer container)
    {
      NormalizeConnections();

      Rectangle2D overallBounds = GetFullBounds(container);

      // Decreasing directions anchor at the bottom-right corner and use mainSign -1, so positions
      // advance backwards from there; topLeft then holds that corner.
      Direction mainDir = Direction.Horizintal;
      int mainSign = 0;
      Vector2D topLeft = Vector2D.Empty;
      switch (FlowDirection)
      {
        case FlowLayoutDirection.LeftToRight:
          topLeft = overallBounds.TopLeft;
          mainDir = Direction.Horizintal;
          mainSign = 1;
          break;
        case FlowLayoutDirection.TopToBottom:
          topLeft = overallBounds.TopLeft;
          mainDir = Direction.Vertical;
          mainSign = 1;
          break;
        case FlowLayoutDirection.RightToLeft:
          topLeft = overallBounds.BottomRight;
          mainDir = Direction.Horizintal;
          mainSign = -1;
          break;
        case FlowLayoutDirection.BottomToTop:
          topLeft = overallBounds.BottomRight;
          mainDir = Direction.Vertical;
          mainSign = -1;
          break;
      }
      Direction subDir = Vector2D.PerpendicularDirection(mainDir);
      // First pass over the layers records, for each layer, its largest node size along the flow,
      // which sets the layer's step. It also records the layer's total size across the flow
      // including gaps; maxSub ends as the widest layer.
      double maxSub = 0;
      double[] maxMain = new double[layers.Count];
      double[] layerSubSize = new double[layers.Count];
      for (int i = 0; i < layers.Count; i++)
      {
        List<INode> layer = layers[i];

        foreach (INode node in layer)
        {
          Rectangle2D bounds = container.Resolve<ITransformer>(node).GetLogicalBounds().GetBoundingBox();
          maxMain[i] = Math.Max(maxMain[i], bounds.Size[mainDir]);
          layerSubSize[i] += bounds.Size[subDir];
        }

        layerSubSize[i] += Spacing * (layer.Count - 1);
        maxSub = Math.Max(maxSub, layerSubSize[i]);
      }

      Vector2D pos = topLeft;
      for (int i = 0; i < layers.Count; i++)
      {
        List<INode> layer = layers[i];

        // Centres each layer against the widest one. For example, with maxSub 300 and a layer of
        // nodes 100 and 50 wide with Spacing 60, the layer totals 210 and starts 45 in from the
        // anchor.
        pos[subDir] = topLeft[subDir] + (maxSub - layerSubSize[i])/2*mainSign;
        foreach (INode node in layer)
        {
          ITransformer transformer = container.Resolve<ITransformer>(node);
          Rectangle2D bounds = transformer.GetLogicalBounds().GetBoundingBox();
          Vector2D nodePos = mainSign < 0 ? pos - bounds.Size : pos;
          var lb = new LogicalBounds(nodePos, bounds.Size, 0);
          transformer.SetLogicalBounds(lb);

          // With a negative sign pos marks the bottom-right corner, so the box is moved back by
          // its size and extends toward the previous position.
          pos[subDir] += (lb.Size[subDir] + Spacing)*mainSign;
        }
        // The next layer starts after the deepest node of this one plus Spacing.
        pos[mainDir] += (maxMain[i] + Spacing)*mainSign;
      }
    }
  }
}
