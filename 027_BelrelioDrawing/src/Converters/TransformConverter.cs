/*
 * Converts between the library's AffineTransform and the platform's MatrixTransform, in both
 * directions, creating a new object on each call. The 2x2 part is transposed: M01 and M10 trade
 * places with Matrix.M21 and Matrix.M12. M02 and M12 become OffsetX and OffsetY. For these six
 * fields, each method undoes the other.
 */
using System.Windows.Media;
using System.Windows;

namespace Belrelio.Drawing.Converters
{
    public static class TransformConverter
    {
        public static MatrixTransform AffineToMatrixTransform(AffineTransform affineTransform)
        {
            return new MatrixTransform
            {
                Matrix = new Matrix(affineTransform.M00, affineTransform.M10, affineTransform.M01, affineTransform.M11, affineTransform.M02, affineTransform.M12)
            };
        }

        public static AffineTransform MatrixToAffineTransform(MatrixTransform matrixTransform)
        {
            var affineTransform = new AffineTransform();
            affineTransform.M00 = matrixTransform.Matrix.M11;
            affineTransform.M01 = matrixTransform.Matrix.M21;
            affineTransform.M02 = matrixTransform.Matrix.OffsetX;
            affineTransform.M10 = matrixTransform.Matrix.M12;
            affineTransform.M11 = matrixTransform.Matrix.M22;
            affineTransform.M12 = matrixTransform.Matrix.OffsetY;
            return affineTransform;
        }
    }
}
