/*
 * Places a new picture block or text label on a page at the given bounds, gives it the "Normal"
 * style, inserts it into the page's drawing tree and returns the new element to the caller.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Dispatch;

#pragma warning disable 1591

namespace Belrelio.Diagrams
{
    [InsertPicture(typeof(Page))]
    public class PageInsertPicture : StatelessImplementation, IInsertPicture
    {
        public IDrawingElement InsertPicture(IDrawingElement element, Rectangle2D bounds, byte[] imageData)
        {
            // The picture block is created with standard ports, while the text label below is
            // built with its plain constructor.
            CustomPictureBlock element1 = CustomPictureBlock.CreateWithStandardPorts();
            element1.ImageStream = imageData;
            element1.Size = bounds.Size;
            element1.StyleName = "Normal";
            element1.Location = bounds.Location;
            DrawingTreeUtilities.InsertElement(element as Page, element1);
            return element1;
        }

        /// <summary>
        /// Mirrors InsertPicture, but stores the string as label text instead of image bytes.
        /// </summary>
        public IDrawingElement InsertText(IDrawingElement element, Rectangle2D bounds, string text)
        {
            TextLabelBlock element1 = new TextLabelBlock();
            element1.Text = text;
            element1.Size = bounds.Size;
            element1.StyleName = "Normal";
            element1.Location = bounds.Location;
            DrawingTreeUtilities.InsertElement(element as Page, element1);
            return element1;
        }
    }
}
