/*
 * Converts between the library's AffineTransform and a WPF MatrixTransform in both directions.
 */
using System.Windows.Media;

namespace Belrelio.Drawing
{
	public static class TransformConverter
	{
		public static MatrixTransform AffineToMatrixTransform(AffineTransform affineTransform)
		{
			// WPF's Matrix(M11, M12, M21, M22, OffsetX, OffsetY) uses row vectors, so the linear
			// part is transposed: M10 goes to M12 and M01 to M21, and M02 and M12 become the
			// offsets.
			return new MatrixTransform
			{
				Matrix = new Matrix(affineTransform.M00, affineTransform.M10, affineTransform.M01, affineTransform.M11, affineTransform.M02, affineTransform.M12)
			};
		}

		public static AffineTransform MatrixToAffineTransform(MatrixTransform matrixTransform)
		{
			// Reads the same transposed positions back into the affine fields.
			return new AffineTransform
			{
				M00 = matrixTransform.Matrix.M11,
				M01 = matrixTransform.Matrix.M21,
				M02 = matrixTransform.Matrix.OffsetX,
				M10 = matrixTransform.Matrix.M12,
				M11 = matrixTransform.Matrix.M22,
				M12 = matrixTransform.Matrix.OffsetY,
			};
		}
	}
}
