/*
 * Holds an immutable description of a page grid: start indices and counts along X and Y plus two
 * rectangles, all fixed once by the constructor.
 */
namespace Belrelio.Drawing
{
    public class PageSize
    {
        /// <summary>
        /// No argument is validated; each value is stored exactly as passed.
        /// </summary>
        public PageSize(int startPageX, int startPageY, int pageCountX, int pageCountY, Rectangle2D contentBounds, Rectangle2D pageBounds)
        {
            StartPageX = startPageX;
            StartPageY = startPageY;
            PageCountX = pageCountX;
            PageCountY = pageCountY;
            ContentBounds = contentBounds;
            PageBounds = pageBounds;
        }

        public int StartPageX { get; }
        public int StartPageY { get; }
        public int PageCountX { get; }
        public int PageCountY { get; }
        public Rectangle2D ContentBounds { get; }
        public Rectangle2D PageBounds { get; }
    }
}
