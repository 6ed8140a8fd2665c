/*
 * Answers whether an axis-aligned box can be placed without overlapping any of a list of obstacle
 * rectangles, using a coordinate-compressed grid to limit which rectangles are tested. RebuildData
 * must run after Rectangles is set or changed. It turns padded, rounded rectangle edges into
 * sorted X and Y boundaries and records, for each grid cell, the indices of the rectangles
 * covering it. Per-rectangle ignore flags exclude rectangles from tests. CanPut looks up the cells
 * under the query box and checks exact intersection only for the rectangles found there, and the
 * rects field is scratch state overwritten by every lookup.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections;

internal class RectangleSet
{
    /// <summary>
    /// Sentinel boundaries put on both axes, so any searched coordinate has a boundary below and
    /// above it and the outer cells reach past every rectangle.
    /// </summary>
    private const int PositiveInf = int.MaxValue / 2 - 1;
    private const int NegativeInf = int.MinValue / 2 + 1;

    public List<Rectangle2D> Rectangles { get; set; }

    /// <summary>
    /// Sorted distinct boundaries; cell i on an axis spans x[i] to x[i + 1].
    /// </summary>
    List<int> x = [];
    List<int> y = [];
    HashSet<int> xSet = [];
    HashSet<int> ySet = [];

    Dictionary<int, int> xNum = [];
    Dictionary<int, int> yNum = [];

    /// <summary>
    /// One list of rectangle indices per grid cell, indexed column + row * width.
    /// </summary>
    List<List<int>> exist = [];

    int count;
    int setWidth;
    int setHeight;
    int width;
    int height;

    /// <summary>
    /// Per-rectangle exclusion flags, reallocated all false by RebuildData, so the SetToIgnore
    /// overloads need RebuildData to have run first.
    /// </summary>
    bool[] ignore;

    readonly HashSet<int> rects = [];

    public RectangleSet()
    {
    }

    public RectangleSet(List<Rectangle2D> rectangles)
    {
        Rectangles = rectangles;
    }

    public void RebuildData()
    {
        xSet.Clear();
        ySet.Clear();

        xSet.Add(PositiveInf);
        xSet.Add(NegativeInf);

        ySet.Add(PositiveInf);
        ySet.Add(NegativeInf);

        for (int i = 0; i < Rectangles.Count; i++)
        {
            // Boundaries sit one unit outside each edge before rounding to int. Rounding moves a
            // value by at most 0.5, so the boundary stays strictly outside the real edge: Left
            // 10.4 gives 9.4, stored as 9.
            AddX(Rectangles[i].Left - 1);
            AddX(Rectangles[i].Right + 1);
            AddY(Rectangles[i].Top - 1);
            AddY(Rectangles[i].Bottom + 1);
        }

        setWidth = xSet.Count;
        // n boundaries bound n - 1 cells on each axis.
        width = setWidth - 1;
        setHeight = ySet.Count;
        height = setHeight - 1;
        count = width * height;

        x.Clear();
        y.Clear();

        x.AddRange(xSet);
        x.Sort();
        y.AddRange(ySet);
        y.Sort();

        xNum.Clear();
        yNum.Clear();
        for (int i = 0; i < x.Count; i++)
        {
            xNum[x[i]] = i;
        }

        for (int i = 0; i < y.Count; i++)
        {
            yNum[y[i]] = i;
        }

        exist.Clear();
        {
            int l = Math.Min(count, exist.Count);
            for (int i = 0; i < l; i++)
            {
                exist[i].Clear();
            }
        }

        while (exist.Count < count)
        {
            exist.Add([]);
        }

        for (int i = 0; i < Rectangles.Count; i++)
        {
            Rectangle2D r = Rectangles[i];
            // Covers everything from the last boundary below the left edge to the first boundary
            // above the right edge. With boundaries NegInf, 9, 21, PosInf and edges 10 to 20, xL
            // is 1 and xR is 2, so only column 1 (9 to 21) is marked.
            int xL = FindLeft(x, r.Left);
            int xR = FindRight(x, r.Right);
            int yT = FindLeft(y, r.Top);
            int yB = FindRight(y, r.Bottom);

            for (int ix = xL; ix < xR; ix++)
            {
                for (int iy = yT; iy < yB; iy++)
                {
                    int ind = ix + iy * width;
                    exist[ind].Add(i);
                }
            }
        }

        ignore = new bool[Rectangles.Count];
    }

    /// <summary>
    /// Clears every flag, then marks the given indices; an index outside the rectangle list throws.
    /// </summary>
    public void SetToIgnore(params int[] ignoreArray)
    {
        for (int i = 0; i < ignore.Length; i++)
        {
            ignore[i] = false;
        }
        foreach (var r in ignoreArray)
        {
            ignore[r] = true;
        }
    }

    /// <summary>
    /// Starts from the rectangles equal to the given ones, then also ignores every rectangle that
    /// the bounding box of any path segment overlaps.
    /// </summary>
    public void SetToIgnore(List<Vector2D> path, params Rectangle2D[] ignoreArray)
    {
        SetToIgnore(ignoreArray);

        for (int i = 0; i < path.Count - 1; i++)
        {
            Vector2D a = path[i];
            Vector2D b = path[i + 1];

            Rectangle2D segm = new(a, b - a);

            segm = segm.GetPositiveRectangle();
            // Passing the live ignore array means rectangles marked by earlier segments are
            // skipped in later lookups.
            ReBuildRects(segm, ignore);
            foreach (var r in rects)
            {
                if ((segm & Rectangles[r]).Size != Vector2D.Empty)
                {
                    ignore[r] = true;
                }
            }
        }
    }

    /// <summary>
    /// Compares each stored rectangle with == against the given ones, so every equal entry is
    /// marked, duplicates included.
    /// </summary>
    public void SetToIgnore(params Rectangle2D[] ignoreArray)
    {
        for (int i = 0; i < ignore.Length; i++)
        {
            ignore[i] = false;
        }
        foreach (var rect in ignoreArray)
        {
            for (int i = 0; i < Rectangles.Count; i++)
            {
                if (rect == Rectangles[i])
                {
                    ignore[i] = true;
                }
            }
        }
    }

    /// <summary>
    /// Returns a copy, so later SetToIgnore calls don't alter it; it can be passed back to CanPut
    /// as outerIgnore.
    /// </summary>
    public bool[] GetIgnore()
    {
        bool[] res = new bool[ignore.Length];
        for (int i = 0; i < ignore.Length; i++)
        {
            res[i] = ignore[i];
        }
        return res;
    }

    /// <summary>
    /// Fills the shared rects set with the unignored rectangle indices from every cell under segm;
    /// a rectangle spanning several cells appears once.
    /// </summary>
    private void ReBuildRects(Rectangle2D segm, bool[] localIgnore)
    {
        int xL = FindLeft(x, segm.Left);
        int xR = FindRight(x, segm.Right);
        int yT = FindLeft(y, segm.Top);
        int yB = FindRight(y, segm.Bottom);

        rects.Clear();

        for (int ix = xL; ix < xR; ix++)
        {
            for (int iy = yT; iy < yB; iy++)
            {
                foreach (var r in exist[ix + iy * width])
                {
                    if (!rects.Contains(r) && !localIgnore[r])
                    {
                        rects.Add(r);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when the box from start to end, padded by rectSizeChange, intersects no unignored
    /// rectangle. The grid only narrows the candidates, and overlap is decided by intersecting with
    /// each one. A null outerIgnore falls back to the stored flags.
    /// </summary>
    public bool CanPut(Vector2D start, Vector2D end, double rectSizeChange = 0, bool[] outerIgnore = null)
    {
        Rectangle2D segm = new(start, end - start);

        segm = segm.GetPositiveRectangle();
        segm = ReduceRectangle(segm, rectSizeChange);
        ReBuildRects(segm, outerIgnore ?? ignore);
        foreach (var r in rects)
        {
            if ((segm & Rectangles[r]).Size != Vector2D.Empty)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Pads every side by rectSizeChange, so a positive value grows the box and a negative one
    /// shrinks it. Segment (0,0) to (10,0) with 2 becomes X -2, Y -2, width 14, height 4.
    /// </summary>
    private static Rectangle2D ReduceRectangle(Rectangle2D rect, double rectSizeChange)
    {
        return new Rectangle2D(rect.X - rectSizeChange, rect.Y - rectSizeChange, rect.Width + rectSizeChange * 2, rect.Height + rectSizeChange * 2);
    }

    /// <summary>
    /// Binary search for the largest index whose boundary lies below u by more than 1e-9, so a
    /// boundary equal to u doesn't count; returns 0 when there is none.
    /// </summary>
    private int FindLeft(List<int> x, double u)
    {
        int l = 0;
        int r = x.Count - 1;

        while (l < r)
        {
            // The upper midpoint makes l = m always advance, so the loop ends.
            int m = (l + r + 1) >> 1;
            if (x[m] < u - 0.000000001)
            {
                l = m;
            }
            else
            {
                r = m - 1;
            }
        }
        return l;
    }

    /// <summary>
    /// Binary search for the smallest index whose boundary exceeds u by more than 1e-9; returns the
    /// last index when there is none.
    /// </summary>
    private int FindRight(List<int> x, double u)
    {
        int l = 0;
        int r = x.Count - 1;

        while (l < r)
        {
            int m = (l + r) >> 1;
            if (x[m] > u + 0.000000001)
            {
                r = m;
            }
            else
            {
                l = m + 1;
            }
        }
        return l;
    }

    private void AddX(double x)
    {
        int ix = (int)Math.Round(x);
        if (!xSet.Contains(ix))
        {
            xSet.Add(ix);
        }
    }

    private void AddY(double y)
    {
        int iy = (int)Math.Round(y);
        if (!ySet.Contains(iy))
        {
            ySet.Add(iy);
        }
    }
}
