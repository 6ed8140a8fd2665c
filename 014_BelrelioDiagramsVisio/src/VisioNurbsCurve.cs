/*
 * Builds a rational B-spline from a Visio NURBS row and the point where the segment starts. The
 * row's formula string supplies the interior control points, knots and weights. The start point
 * and the row's own X, Y, A, B, C and D supply the two end points with their knots and weights.
 * GetPoint evaluates the curve through GeometryUtilities.GetNurbsPoint using the normalized knot
 * vector.
 */
using System;
using System.Linq;

namespace Belrelio.Diagrams.Visio
{
    //https://ru.wikipedia.org/wiki/NURBS
    public class VisioNurbsCurve
    {
        private readonly double[] controlX;
        private readonly double[] controlY;
        private readonly double[] controlW;
        private readonly double[] knots;
        public int PointCount
        {
            get
            {
                return controlX.Length;
            }
        }
        public VisioNurbsCurve(double startPointX, double startPointY, double shapeWidth, double shapeHeight, VisioNurbsTo nurbs)
            : this(startPointX, startPointY, shapeWidth, shapeHeight, nurbs.X.Value, nurbs.Y.Value, nurbs.A.Value, nurbs.B.Value, nurbs.C.Value, nurbs.D.Value, nurbs.E)
        {
        }
        public VisioNurbsCurve(double startPointX, double startPointY, double shapeWidth, double shapeHeight, double x, double y, double a, double b, double c, double d, string e)
        {
            // The formula needs at least four values: a knot, the degree, and two type flags,
            // followed by groups of four per interior point.
            double[] values = VisioGeometryBuilder.ArrayParse(e);
            if (values == null || values.Length < 4)
            {
                throw new FormatException("The NURBS formula has too few values.");
            }
            // For example, eight values give 8/4 + 1 = 3 points: the start, one interior point and
            // the end.
            int pointCount = values.Length / 4 + 1;
            double degreeValue = Math.Round(values[1]);
            // Rounding before the range check rejects degrees that are negative or not below the
            // point count.
            if (!(degreeValue >= 0 && degreeValue < pointCount))
            {
                throw new FormatException("The NURBS degree does not match the number of control points.");
            }
            int degree = (int)degreeValue;
            this.controlX = new double[pointCount];
            this.controlY = new double[pointCount];
            this.controlW = new double[pointCount];
            this.knots = new double[pointCount + degree + 1];
            this.controlX[0] = startPointX;
            this.controlY[0] = startPointY;
            // The start point takes knot C and weight D; the end point takes X and Y with knot A
            // and weight B.
            this.knots[0] = c;
            this.controlW[0] = d;
            this.controlX[pointCount - 1] = x;
            this.controlY[pointCount - 1] = y;
            this.knots[pointCount - 1] = a;
            this.controlW[pointCount - 1] = b;
            // The knot right after the last point's own knot comes from the formula's first value.
            this.knots[pointCount] = values[0];
            int xType = (int)Math.Round(values[2]);
            int yType = (int)Math.Round(values[3]);
            // Each group of four gives x, y, knot and weight for interior index i/4. The last
            // group reaches index pointCount−2, so the end point is never overwritten.
            for (int i = 4; i + 3 < values.Length; i += 4)
            {
                int index = i / 4;
                this.controlX[index] = values[i];
                this.controlY[index] = values[i + 1];
                this.knots[index] = values[i + 2];
                this.controlW[index] = values[i + 3];
            }
            // A zero type flag means the interior coordinate is multiplied by the shape's width or
            // height; a nonzero flag leaves it as is. End points are never scaled.
            double scaleX = (xType != 0) ? 1.0 : shapeWidth;
            double scaleY = (yType != 0) ? 1.0 : shapeHeight;
            for (int j = 1; j < pointCount - 1; j++)
            {
                this.controlX[j] *= scaleX;
                this.controlY[j] *= scaleY;
            }
            // The remaining degree knots repeat the first ones shifted by the knot span. With C=0,
            // an interior knot of 0, A=0, a first value of 1 and degree 2, the knots become
            // 0,0,0,1,1,1.
            double knotSpan = this.knots[pointCount] - this.knots[0];
            for (int k = 1; k <= degree; k++)
            {
                this.knots[pointCount + k] = this.knots[k] + knotSpan;
            }
            // Every knot is divided by the last one, so the vector ends at 1 when that knot is
            // nonzero.
            double lastKnot = this.knots.Last<double>();
            for (int l = 0; l < this.knots.Length; l++)
            {
                this.knots[l] /= lastKnot;
            }
        }
        public Vector2D GetPoint(double t)
        {
            return GeometryUtilities.GetNurbsPoint(this.controlX, this.controlY, this.controlW, this.knots, t);
        }
    }
}
