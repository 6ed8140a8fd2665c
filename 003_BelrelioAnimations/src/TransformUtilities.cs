/*
 * Splits a 2D affine matrix into offset, scale, skew and rotation values and writes them onto
 * anything implementing ISupportVisualTransform. DecomposeTransform reads rotation and ScaleX from
 * the first column and derives ScaleY from the determinant. DecomposeTransform_v2 uses both column
 * lengths and reports a rotation only when the two column angles agree. ApplyTransform shifts the
 * matrix relative to the element's pivot before decomposing it with the first method. Angles come
 * out in degrees, and neither decomposition sets the pivot fields.
 */
using Belrelio.Drawing;
using System;

namespace Belrelio.Animations
{
    public static class TransformUtilities
    {
        /// <summary>
        /// Value holder so that a decomposition can be returned as one struct.
        /// </summary>
        public struct TransformComponents : ISupportVisualTransform
        {
            public double OffsetX { get; set; }

            public double OffsetY { get; set; }

            public double ScaleX { get; set; }

            public double ScaleY { get; set; }

            public double SkewX { get; set; }

            public double SkewY { get; set; }

            public double Rotation { get; set; }

            public double PivotX { get; set; }

            public double PivotY { get; set; }
        }

        public static TransformComponents DecomposeTransform(AffineTransform transform)
        {
            var result = new TransformComponents();

            // Squared length of the first column, M00 and M10.
            double scalePowered = Math.Pow(transform.M00, 2) + Math.Pow(transform.M10, 2);
            result.OffsetX = transform.M02;
            result.OffsetY = transform.M12;
            result.Rotation = GeometryUtilities.ConvertToDegrees(Math.Atan2(transform.M10, transform.M00));
            // Skew comes from the dot product of the two columns over the first column's squared
            // length, so it is zero when the columns are perpendicular.
            result.SkewX = GeometryUtilities.ConvertToDegrees(Math.Atan2(transform.M00 * transform.M01 + transform.M10 * transform.M11, scalePowered));
            result.ScaleX = Math.Sqrt(scalePowered);
            // Determinant over ScaleX, so a mirrored matrix gives a negative ScaleY. Example: a 90
            // degree rotation (M00 0, M10 1, M01 -1, M11 0) gives Rotation 90, SkewX 0, ScaleX 1,
            // ScaleY 1. A zero first column makes ScaleX 0, and the double division then yields
            // infinity or NaN instead of throwing.
            result.ScaleY = (transform.M00 * transform.M11 - transform.M01 * transform.M10) / result.ScaleX;
            return result;
        }

        public static TransformComponents DecomposeTransform_v2(AffineTransform transform)
        {
            var result = new TransformComponents();
            result.OffsetX = transform.M02;
            result.OffsetY = transform.M12;

            result.ScaleX = Math.Sqrt(transform.M00*transform.M00 + transform.M10*transform.M10);
            // Both scales are column lengths here, so they are never negative.
            result.ScaleY = Math.Sqrt(transform.M01 * transform.M01 + transform.M11 * transform.M11);
            double skewX = Math.Atan2(-transform.M01, transform.M11);
            double skewY = Math.Atan2(transform.M10, transform.M00);

            // zero division check uses implicit false results
            // check gap is in our tolerance (worst F32 rounding error ~ 0.00001)
            if (Math.Abs(1 - skewX / skewY) < 0.00001)
            {
                // Example: a 30 degree rotation puts both column angles at 30 degrees, giving
                // Rotation 30 and no skew.
                result.Rotation = GeometryUtilities.ConvertToDegrees(skewY);
                if (transform.M00 < 0 && transform.M11 >= 0)
                {
                    // Shifts by half a turn in whichever direction keeps the result within -180 to
                    // 180.
                    result.Rotation += result.Rotation <= 0 ? 180 : -180;
                }
                result.SkewX = 0;
                result.SkewY = 0;
            }
            else
            {
                // When the angles differ, both are reported as skews and Rotation stays 0.
                result.SkewX = GeometryUtilities.ConvertToDegrees(skewX);
                result.SkewY = GeometryUtilities.ConvertToDegrees(skewY);
            }

            return result;
        }

        public static void ApplyTransform(ISupportVisualTransform element, AffineTransform elementTransform)
        {
            var origin = new Vector2D(element.PivotX, element.PivotY);
            
            // Inverting a translation by v gives a translation by -v, so this decomposes
            // translate(origin) times elementTransform times translate(-origin).
            TransformComponents tr = DecomposeTransform(AffineTransform.CreateTranslateTransform(-origin).Inverse() * elementTransform * AffineTransform.CreateTranslateTransform(origin).Inverse());
            var pivotOffset = default(Vector2D);

            // The element's pivot fields are left unchanged.
            element.OffsetX = tr.OffsetX + pivotOffset.X;
            element.OffsetY = tr.OffsetY + pivotOffset.Y;
            element.ScaleX = tr.ScaleX;
            element.ScaleY = tr.ScaleY;
            element.Rotation = tr.Rotation;
            element.SkewX = tr.SkewX;
            element.SkewY = tr.SkewY;
        }
    }
}
