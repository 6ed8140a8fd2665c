/*
 * Places nodes on a grid found by a derived class. Init collects nodes and links and reports
 * whether any exist, and FindLayout stores the grid returned by FindLayoutCore. Apply needs
 * FindLayout to have run; it turns the grid into positions centred on the page. The grid is
 * indexed [column, row] and holds node indices, with -1 for an empty cell. Rows step along the
 * flow direction and columns across it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
  [CLSCompliant(false)]
  [Serializable]
  public abstract class HeuristicLayout : FlowLayoutBase
  {
    int[,] resultLayout;

    public int ColumnsCount { get; protected set; }
    public int RowsCount { get; protected set; }

    protected abstract int[,] FindLayoutCore();

    public HeuristicLayout()
    {
      Spacing = 60;
      FlowDirection = FlowLayoutDirection.RightToLeft;
    }

    public bool Init(IEnumerable<IDrawingElement> elements)
    {
      CollectNodes(elements);
      BuildConnectionMatrix();
      return Nodes.Count > 0;
    }

    public void FindLayout()
    {
      resultLayout = FindLayoutCore();
    }

    public void Apply(IContainer container, Vector2D pageSize)
    {
      NormalizeConnections();

      Direction mainDir = Direction.Horizintal;
      int mainSign = 0;
      Vector2D pos = Vector2D.Empty;
      switch (FlowDirection)
      {
        case FlowLayoutDirection.LeftToRight:
          mainDir = Direction.Horizintal;
          mainSign = 1;
          break;
        case FlowLayoutDirection.TopToBottom:
          mainDir = Direction.Vertical;
          mainSign = 1;
          break;
        case FlowLayoutDirection.RightToLeft:
          mainDir = Direction.Horizintal;
          mainSign = -1;
          break;
        case FlowLayoutDirection.BottomToTop:
          mainDir = Direction.Vertical;
          mainSign = -1;
          break;
      }
      Direction subDir = Vector2D.PerpendicularDirection(mainDir);

      double[] maxSub = new double[RowsCount]; // max element (size) height of the row
      double[] maxMain = new double[ColumnsCount]; // max element (size) width of the column
      int[] elementsCount = new int[RowsCount]; // Quantity of elements in the row
      double[] totalSub = new double[RowsCount]; // total row height
      double maxTotalSub = 0;

      // -------- Determine row and column sizes
      for (int r = 0; r < RowsCount; r++)
      {
        for (int c = 0; c < ColumnsCount; c++)
        {
          int ind = resultLayout[c, r];
          if (ind != -1)
          {
            INode node = Nodes[ind];
            Rectangle2D bounds = container.Resolve<ITransformer>(node).GetLogicalBounds().GetBoundingBox();
            // A column's width is its largest node size across the flow, and a row's depth is its
            // largest size along the flow, since rows advance along mainDir.
            if (maxMain[c] < bounds.Size[subDir])
              maxMain[c] = bounds.Size[subDir];
            if (maxSub[r] < bounds.Size[mainDir])
              maxSub[r] = bounds.Size[mainDir];

            totalSub[r] += bounds.Size[subDir];
            elementsCount[r]++;
          }

        }

        // Adds the gaps between the row's nodes. maxTotalSub becomes the widest row, which the
        // centred mode uses.
        totalSub[r] += (elementsCount[r]-1)*Spacing;
        maxTotalSub = Math.Max(maxTotalSub, totalSub[r]);
      }

      // Calculate topleft point of diagram
      var diagramSize = new Vector2D(mainDir, maxSub.Sum() + Spacing*(RowsCount - 1),
                                     maxMain.Sum() + Spacing*(ColumnsCount - 1));
      // Centres the diagram on the page. The start corner then depends on the direction; in
      // decreasing directions each node is later offset back by its own size so it extends away
      // from the cursor.
      var diagramBounds = new Rectangle2D(pageSize/2 - diagramSize/2, diagramSize);
      switch (FlowDirection)
      {
        case FlowLayoutDirection.LeftToRight:
          pos = diagramBounds.TopLeft;
          break;
        case FlowLayoutDirection.TopToBottom:
          pos = diagramBounds.TopLeft;
          break;
        case FlowLayoutDirection.RightToLeft:
          pos = diagramBounds.TopRight;
          break;
        case FlowLayoutDirection.BottomToTop:
          pos = diagramBounds.BottomLeft;
          break;
      }
      Vector2D elementPos = pos;

      for (int r = 0; r < RowsCount; r++)
      {
        // Centered packs a row's nodes with Spacing and shifts the row by half its shortfall. For
        // example, maxTotalSub 400 and totalSub 250 start the row 75 in. Otherwise every column
        // keeps its full width.
        if (Centered)
          elementPos[subDir] = pos[subDir] + (maxTotalSub - totalSub[r])/2;
        else
          elementPos[subDir] = pos[subDir];

        for (int c = 0; c < ColumnsCount; c++)
        {
          int ind = resultLayout[c, r];
          if (ind != -1)
          {
            INode node = Nodes[ind];
            ITransformer transformer = container.Resolve<ITransformer>(node);
            Rectangle2D bounds = transformer.GetLogicalBounds().GetBoundingBox();
            var lb = new LogicalBounds(elementPos - (mainSign == -1 ? new Vector2D(mainDir, bounds.Size[mainDir], 0) : Vector2D.Empty), bounds.Size, 0);

            // Without centring, each node is centred in its cell, which is the row depth by the
            // column width. The cursor then advances by the column width even for empty cells, so
            // columns line up across rows.
            if (!Centered)
              lb = new LogicalBounds(elementPos + (new Vector2D(mainDir, maxSub[r], maxMain[c]) - bounds.Size) / 2 - (mainSign == -1 ? new Vector2D(mainDir, maxSub[r], 0) : Vector2D.Empty), bounds.Size, 0);
            transformer.SetLogicalBounds(lb);

            if (Centered)
              elementPos[subDir] += lb.Size[subDir] + Spacing;
          }

          if (!Centered)
            elementPos[subDir] += maxMain[c] + Spacing;
         }
        // The next row starts after this row's depth plus Spacing, moving backwards when mainSign
        // is -1.
        elementPos[mainDir] += (maxSub[r] + Spacing)*mainSign;
      }
    }

    public FlowLayoutDirection FlowDirection { get; set; }
    public double Spacing { get; set; }
    public bool Centered { get; set; }
  }
}
