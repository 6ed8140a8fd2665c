/*
 * One sheet in a page's sheet grid. Its viewport is the first sheet's content bounds, offset by
 * whole sheet widths and heights.
 */
namespace Belrelio.Drawing;

public class PaperSheet {
    internal PaperSheet(PageMetrics pageMetrics, int sheetIndex, int sheetX, int sheetY) {
        this.PageMetrics = pageMetrics;
        SheetIndex = sheetIndex;
        SheetX = sheetX;
        SheetY = sheetY;
    }

    public PageMetrics PageMetrics { get; }

    public int SheetIndex { get; }

    public int SheetX { get; }

    public int SheetY { get; }

    /// <summary>
    /// Margins are added back around the viewport only when the page shows margins and is not
    /// infinite.
    /// </summary>
    public Rectangle2D SheetFullViewPort => PageMetrics.Page.ShowMargins && !PageMetrics.Page.IsInfinite
        ? PageMetrics.Page.Margins.ReverseMargins(SheetViewPort)
        : SheetViewPort;

    public Rectangle2D SheetViewPort {
        get {
            var r = PageMetrics.FirstSheetContentBounds;
            // First-sheet content at (10, 20) sized 100 by 150, with SheetX 2 and SheetY 1, gives
            // (210, 170) at the same size.
            return new Rectangle2D(r.Left + r.Width * SheetX, r.Top + r.Height * SheetY, r.Width, r.Height);
        }
    }
}
