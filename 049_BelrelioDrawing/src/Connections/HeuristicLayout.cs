/*
 * Places drawing elements on a grid of rows and columns chosen by a subclass. Init collects the
 * nodes and builds the connection matrix, and FindLayout stores the grid from FindLayoutCore.
 * Apply relies on that stored grid: it sizes every row and column from the elements' bounds,
 * centres the whole grid on the page and writes each element's new bounds through its
 * ITransformer. Rows advance along the flow axis, and the cells of a row along the perpendicular
 * axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections;

public abstract class HeuristicLayout : FlowLayoutBase
{
    /// <summary>
    /// Grid from FindLayoutCore, indexed [column, row]; each cell holds an index into Nodes, or -1
    /// when empty. Its dimensions must cover ColumnsCount and RowsCount.
    /// </summary>
    private int[,] resultLayout;

    protected abstract int[,] FindLayoutCore();

    public HeuristicLayout()
    {
        // Defaults: 60 units between cells and between rows, flowing right to left.
        Spacing = 60.0;
        FlowDirection = FlowLayoutDirection.RightToLeft;
    }

    /// <summary>
    /// You must pass all elements that you want layout.
    /// </summary> 
    public bool Init(IEnumerable<IDrawingElement> elements)
    {
        CollectNodes(elements);
        BuildConnectionMatrix();

        // Returns false when no nodes were collected, so callers can skip the rest of the layout.
        return Nodes.Count > 0;
    }

    public void FindLayout()
    {
        resultLayout = FindLayoutCore();
    }

    public void Apply(IContainer container, Vector2D pageSize)
    {
        NormalizeConnections();
        // func is the sign of travel along the flow axis: 1 for left-to-right and top-to-bottom,
        // -1 for the reverse flows.
        var direction = Direction.Horizontal;
        var func = 0;
        var upperLeft = Vector2D.Empty;
        switch (FlowDirection)
        {
            case FlowLayoutDirection.LeftToRight:
                direction = Direction.Horizontal;
                func = 1;
                break;
            case FlowLayoutDirection.TopToBottom:
                direction = Direction.Vertical;
                func = 1;
                break;
            case FlowLayoutDirection.RightToLeft:
                direction = Direction.Horizontal;
                func = -1;
                break;
            case FlowLayoutDirection.BottomToTop:
                direction = Direction.Vertical;
                func = -1;
                break;
        }
        Direction secondDir = Vector2D.PerpendicularDirection(direction);
        var rowHeights = new double[RowsCount];
        var columnWidths = new double[ColumnsCount];
        var cntInRow = new int[RowsCount];
        var lengthOfRows = new double[RowsCount];

        double maxRowLength = 0;

        // The first pass measures the grid. A column's width is its widest cell across the flow, a
        // row's height is its tallest cell along the flow, and a row's length is its cells plus
        // one Spacing per gap.
        for (var i = 0; i < RowsCount; i++)
        {
            for (var j = 0; j < ColumnsCount; j++)
            {
                var num = resultLayout[j, i];
                if (num != -1)
                {
                    var node = Nodes[num];
                    var bounds = container.Resolve<ITransformer>(node).
                        GetLogicalBounds().
                        GetBoundingBox();
                    if (columnWidths[j] < bounds.Size[secondDir])
                    {
                        columnWidths[j] = bounds.Size[secondDir];
                    }
                    if (rowHeights[i] < bounds.Size[direction])
                    {
                        rowHeights[i] = bounds.Size[direction];
                    }
                    lengthOfRows[i] += bounds.Size[secondDir];
                    cntInRow[i]++;
                }
            }
            lengthOfRows[i] += (cntInRow[i] - 1) * Spacing;
            maxRowLength = Math.Max(maxRowLength, lengthOfRows[i]);
        }

        // Total grid extent; e.g. row heights 40 and 50 with Spacing 60 give 40 + 50 + 60 = 150
        // along the flow axis.
        var fullDiff = new Vector2D(direction, 
            rowHeights.Sum() + Spacing * (RowsCount - 1), 
            columnWidths.Sum() + Spacing * (ColumnsCount - 1));

        var outerBounds = new Rectangle2D(pageSize / 2 - fullDiff / 2, fullDiff);
        // Starts at the corner from which rows advance, e.g. the top-right corner when flowing
        // right to left.
        switch (FlowDirection)
        {
            case FlowLayoutDirection.LeftToRight:
                upperLeft = outerBounds.TopLeft;
                break;
            case FlowLayoutDirection.TopToBottom:
                upperLeft = outerBounds.TopLeft;
                break;
            case FlowLayoutDirection.RightToLeft:
                upperLeft = outerBounds.TopRight;
                break;
            case FlowLayoutDirection.BottomToTop:
                upperLeft = outerBounds.BottomLeft;
                break;
        }

        Vector2D curUpperLeft = upperLeft;
        for (var row = 0; row < RowsCount; row++)
        {
            // Centered packs a row's elements by their own sizes and offsets the row by half its
            // slack against the longest row. Otherwise each element is centred in its column cell,
            // and empty cells still take their column width.
            if (Centered)
            {
                curUpperLeft[secondDir] = upperLeft[secondDir] + (maxRowLength - lengthOfRows[row]) / 2;
            }
            else
            {
                curUpperLeft[secondDir] = upperLeft[secondDir];
            }
            for (var col = 0; col < ColumnsCount; col++)
            {
                var num = resultLayout[col, row];
                if (num != -1)
                {
                    var node = Nodes[num];
                    var transformer = container.Resolve<ITransformer>(node);
                    var bounds = transformer.GetLogicalBounds().
                        GetBoundingBox();
                    // With a negative flow the cursor marks the row's far edge, so the row height
                    // is subtracted to keep the element inside the row.
                    var newBounds = new LogicalBounds(curUpperLeft
                        - (func == -1 ? new Vector2D(direction, rowHeights[row], 0) : Vector2D.Empty),
                        bounds.Size, 0.0);
                    if (!Centered)
                    {
                        newBounds = new LogicalBounds(curUpperLeft +
                            (new Vector2D(direction, rowHeights[row], columnWidths[col])
                            - bounds.Size) / 2
                            - (func == -1 ? new Vector2D(direction, rowHeights[row], 0) : Vector2D.Empty), 
                            bounds.Size, 0.0);
                    }
                    transformer.SetLogicalBounds(newBounds);
                    if (Centered)
                    {
                        curUpperLeft[secondDir] += newBounds.Size[secondDir] + Spacing;
                    }
                }
                if (!Centered)
                {
                    curUpperLeft[secondDir] += columnWidths[col] + Spacing;
                }
            }
            // The next row starts one row height plus Spacing further on, moving backward when
            // func is -1.
            curUpperLeft[direction] += (rowHeights[row] + Spacing) * func;
        }
    }

    /// <summary>
    /// Set by subclasses; Apply reads resultLayout up to these bounds.
    /// </summary>
    public int ColumnsCount { get; protected set; }
    public int RowsCount { get; protected set; }
    public FlowLayoutDirection FlowDirection { get; set; }
    public double Spacing { get; set; }
    public bool Centered { get; set; }
}
