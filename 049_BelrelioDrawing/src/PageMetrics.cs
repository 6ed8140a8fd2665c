/*
 * Immutable description of how a page is laid out over a grid of paper sheets. It holds the first
 * sheet's column and row, the sheet counts across and down, and the bounds of the content, of all
 * sheets and of the first sheet's content. Only code in the same assembly can create it.
 */
namespace Belrelio.Drawing;

public class PageMetrics {
    internal PageMetrics(IPage page, int startSheetX, int startSheetY, int sheetCountX, int sheetCountY, Rectangle2D contentBounds, Rectangle2D allSheetsBounds, Rectangle2D firstSheetContentBounds) {
        Page = page;
        StartSheetX = startSheetX;
        StartSheetY = startSheetY;
        SheetCountX = sheetCountX;
        SheetCountY = sheetCountY;
        ContentBounds = contentBounds;
        AllSheetsBounds = allSheetsBounds;
        FirstSheetContentBounds = firstSheetContentBounds;
    }

    public IPage Page { get; }

    public int StartSheetX { get; }

    public int StartSheetY { get; }

    public int SheetCountX { get; }

    public int SheetCountY { get; }

    /// <summary>
    /// Total number of sheets in the grid: 3 across and 2 down give 6.
    /// </summary>
    public int SheetCount => SheetCountX * SheetCountY;

    public Rectangle2D ContentBounds { get; }

    public Rectangle2D AllSheetsBounds { get; }

    public Rectangle2D FirstSheetContentBounds { get; }
}
