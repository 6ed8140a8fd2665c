/*
 * Works out how each page's visible content is tiled into paper sheets, then numbers those sheets
 * across a sequence of pages. GetPageMetrics measures the content bounds and decides a grid of
 * page-sized tiles. The other methods count the resulting sheets, find one by its overall index,
 * or list them all in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Drawing
{
    public static class PageUtilities
    {
        /// <summary>
        /// Padding passed to Inflate around the measured content bounds before tiling.
        /// </summary>
        private const double boundsInflation = 10;

        public static PageMetrics GetPageMetrics(IPage page, IHitTestContext context)
        {
            var visualBounds = VisualBounds.GetVisualBounds(page, context, false);
            var bounds = visualBounds.Bounds.Inflate(boundsInflation);

            // An infinite page with content is a single sheet whose bounds all equal the padded
            // content bounds.
            if (page.IsInfinite && visualBounds.IsNotEmpty)
            {
                return new PageMetrics(page, 0, 0, 1, 1, bounds, bounds, bounds);
            }
            var pageAreaSize = new Rectangle2D(Vector2D.Empty, page.PageSize);
            if (page.ShowMargins)
            {
                pageAreaSize = page.Margins.ApplyMargins(pageAreaSize);
            }
            // A fixed-size page, or one with no visible content, is one sheet of the page size
            // whatever the content extent.
            if (!page.CanGrow || !visualBounds.IsNotEmpty)
            {
                return new PageMetrics(page, 0, 0, 1, 1, bounds, new Rectangle2D(Vector2D.Empty, page.PageSize), pageAreaSize);
            }
            // Tile indices are counted from the printable area's origin. Floor on the left and top
            // and Ceiling on the right and bottom make the grid cover the bounds. With area Left
            // 0, Width 100 and bounds -30..250, the result is leftIndex -1, rightIndex 3 and
            // countX 4, covering -100..300.
            var leftIndex = (int)Math.Floor((bounds.Left - pageAreaSize.Left) / pageAreaSize.Width);
            var topIndex = (int)Math.Floor((bounds.Top - pageAreaSize.Top) / pageAreaSize.Height);
            var rightIndex = (int)Math.Ceiling((bounds.Right - pageAreaSize.Left) / pageAreaSize.Width);
            var bottomIndex = (int)Math.Ceiling((bounds.Bottom - pageAreaSize.Top) / pageAreaSize.Height);
            var countX = rightIndex - leftIndex;
            var countY = bottomIndex - topIndex;

            var geometryBounds = new Rectangle2D(pageAreaSize.Left + leftIndex * pageAreaSize.Width, pageAreaSize.Top + topIndex * pageAreaSize.Height, countX * pageAreaSize.Width, countY * pageAreaSize.Height);
            // geometryBounds spans the whole tile grid, and defaultBounds is the single tile at
            // (leftIndex, topIndex).
            var defaultBounds = new Rectangle2D(pageAreaSize.Left + leftIndex * pageAreaSize.Width, pageAreaSize.Top + topIndex * pageAreaSize.Height, pageAreaSize.Width, pageAreaSize.Height);
            if (page.ShowMargins)
            {
                // With margins shown, ReverseMargins is applied to the grid rectangle, the
                // counterpart of ApplyMargins used on the printable area above.
                geometryBounds = page.Margins.ReverseMargins(geometryBounds);
            }
            return new PageMetrics(page, leftIndex, topIndex, countX, countY, bounds, geometryBounds, defaultBounds);
        }

        public static int GetSheetsCount(IEnumerable<PageMetrics> pageMetrics)
        {
            return pageMetrics.Sum(p => p.SheetCount);
        }

        /// <summary>
        /// Walks the pages, keeping a running sheet total, until index falls inside one. For pages
        /// of 4 and 6 sheets, where the second has SheetCountX 3, index 7 gives local index 3. The
        /// quotient 1 goes to the col argument and the remainder 0 to the row argument. Indexes
        /// past the total throw IndexOutOfRangeException.
        /// </summary>
        public static PaperSheet GetSheetByIndex(IEnumerable<PageMetrics> pageMetrics, int index)
        {
            int currentPosition = 0;
            foreach (var metrics in pageMetrics)
            {
                if (index < currentPosition + metrics.SheetCount)
                {
                    int actualIndex = index - currentPosition;
                    var col = actualIndex / metrics.SheetCountX;
                    var row = actualIndex % metrics.SheetCountX;
                    return new PaperSheet(metrics, actualIndex, row, col);
                }

                currentPosition += metrics.SheetCount;
            }
            throw new IndexOutOfRangeException();
        }

        /// <summary>
        /// Lazily yields every sheet in the same numbering that GetSheetByIndex uses.
        /// </summary>
        public static IEnumerable<PaperSheet> CutToSheets(IEnumerable<PageMetrics> pageMetrics)
        {
            foreach(var metrics in pageMetrics)
            {
                for(int i = 0; i < metrics.SheetCount; i++)
                {
                    var col = i / metrics.SheetCountX;
                    var row = i % metrics.SheetCountX;
                    yield return new PaperSheet(metrics, i, row, col);
                }
            }
        }
        
    }
}
