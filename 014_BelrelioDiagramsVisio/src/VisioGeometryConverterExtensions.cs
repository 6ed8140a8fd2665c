/*
 * Extension that converts margin values through an IVisioConverter. It treats the left/top pair
 * and the right/bottom pair as two vectors.
 */
using Belrelio;
using Belrelio.Diagrams.Visio;
using Belrelio.Drawing;
namespace Belrelio.Diagrams.Visio
{
    public static class VisioGeometryConverterExtensions
    {
        public static Margins ConvertMargins(this IVisioConverter converter, Margins margins)
        {
            var topLeft = converter.ConvertVector(new Vector2D(margins.Left, margins.Top));
            var bottomRight = converter.ConvertVector(new Vector2D(margins.Right, margins.Bottom));
            // Horizontal sides take the X of each converted vector, and vertical sides take the Y.
            return new Margins(topLeft.X, bottomRight.X, topLeft.Y, bottomRight.Y);
        }
    }
}
