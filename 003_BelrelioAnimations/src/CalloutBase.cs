/*
 * Holds a callout's geometry: a box, a tail tip (ControlPoint) and two base fractions measured
 * along the box side the tip faces. GetSideNumber picks that side by testing the tip against the
 * box's diagonals, GetBorderPoint gives the side's end corners, and LeftControlPoint and
 * RightControlPoint convert the fractions to and from points on that side. Derived shapes can set
 * a minimum corner distance for those points.
 */
using Belrelio.Serialization;
using System;

namespace Belrelio.Animations
{
    public abstract class CalloutBase : RectangleSmartShape
    {
        private Vector2D controlPoint = new Vector2D(-0.5, 1.2);
        private double leftIndent = 0.2;
        private double rightIndent = 0.6;

        /// <summary>
        /// Represents a control point relative to the center of shape and normalized by shape size.
        /// </summary>
        [StoredProperty]
        public Vector2D ControlPoint
        {
            get
            {
                return controlPoint;
            }
            set
            {
                SetGeometryProperty(ref controlPoint, value, "ControlPoint");
            }
        }

        public Vector2D ActualControlPoint
        {
            get
            {
                // For Size (100, 50) the default (-0.5, 1.2) maps to (50, 25) + (-50, 60) = (0,
                // 85), below the bottom-left corner.
                return Size / 2 + ControlPoint.MultiplyComponents(Size);
            }
            set
            {
                // When both dimensions are essentially zero the assignment is ignored, since the
                // inverse mapping divides by Size.
                if (Size.Length < 1e-9) return;
                ControlPoint = (value - Size / 2).DivideComponents(Size);
            }
        }

        [StoredProperty]
        public double LeftIndent
        {
            get
            {
                return leftIndent;
            }
            set
            {
                SetGeometryProperty(ref leftIndent, value, "LeftIndent");
            }
        }

        public double ActualLeftIndent
        {
            get
            {
                return LeftIndent;
            }
            set
            {
                // Clamping to 1 - ActualRightIndent keeps the two fractions from summing past one;
                // the right setter mirrors this.
                LeftIndent = MathUtilities.Clamp(value, 0, 1 - ActualRightIndent);
            }
        }


        [StoredProperty]
        public double RightIndent
        {
            get
            {
                return rightIndent;
            }
            set
            {
                SetGeometryProperty(ref rightIndent, value, "RightIndent");
            }
        }

        public double ActualRightIndent
        {
            get
            {
                return RightIndent;
            }
            set
            {
                RightIndent = MathUtilities.Clamp(value, 0, 1 - LeftIndent);
            }
        }

        public Vector2D LeftControlPoint
        {
            get
            {
                // Side n runs from corner n to corner n + 1; the left point is measured back from
                // corner n + 1 toward corner n.
                int n = GetSideNumber();
                Vector2D p1 = GetBorderPoint(n + 1);
                Vector2D v = (GetBorderPoint(n) - p1) * ActualLeftIndent;
                // The minimum is an absolute length, not a fraction.
                if (v.Length < MinLeftIndent()) v = v.GetNormalized() * MinLeftIndent();
                return p1 + v;
            }
            set
            {
                int n = GetSideNumber();
                Vector2D p1 = GetBorderPoint(n + 1);
                Vector2D p2 = GetBorderPoint(n);
                double a = (p2 - p1).Angle - (value - p1).Angle;
                // |value - p1| · cos(a) is the dragged point's distance along the side from p1;
                // dividing by the side's length gives the fraction.
                ActualLeftIndent = (value - p1).Length / (p2 - p1).Length * Math.Cos(a);
            }
        }

        public Vector2D RightControlPoint
        {
            get
            {
                int n = GetSideNumber();
                Vector2D p1 = GetBorderPoint(n + 1);
                Vector2D p2 = GetBorderPoint(n);
                Vector2D v = (p2 - p1) * ActualRightIndent;
                if (v.Length < MinRightIndent()) v = v.GetNormalized() * MinRightIndent();
                // Measured forward from corner n, so on the top side (n = 0) it lands at (Size.X ·
                // RightIndent, 0).
                return p2 - v;
            }
            set
            {
                int n = GetSideNumber();
                Vector2D p1 = GetBorderPoint(n + 1);
                Vector2D p2 = GetBorderPoint(n);
                double a = (p2 - p1).Angle - (value - p1).Angle;
                ActualRightIndent = 1 - (value - p1).Length / (p2 - p1).Length * Math.Cos(a);
            }
        }

        protected virtual double MinLeftIndent()
        {
            return 0;
        }

        protected virtual double MinRightIndent()
        {
            return 0;
        }

        /// <summary>
        /// Returns 0, 1, 2 or 3 for the edge at y = 0, the right, bottom or left edge, by which
        /// triangle cut by the two diagonals holds ActualControlPoint.
        /// </summary>
        protected int GetSideNumber()
        {
            double sx = this.Size.X, sy = this.Size.Y;
            double mx = this.ActualControlPoint.X, my = this.ActualControlPoint.Y;
            double x0, x1, y1, a, b, c;
            x0 = 0; x1 = sx; y1 = sy;
            a = 0 - y1; b = x0 - x1;
            c = -(a * x0 + b * y1);
            // Line from (Size.X, 0) to (0, Size.Y); u is true when the tip is on the origin's
            // side, where the line's value is c.
            bool u = Math.Sign(c) == Math.Sign(a * mx + b * my + c);
            x0 = 0; x1 = sx; y1 = 0;
            a = sy - y1; b = x0 - x1;
            c = -(a * x0 + b * y1);
            // Line from the origin to (Size.X, Size.Y); v is true when the tip is on the side of
            // (Size.X, 0). The default tip (0, 85) in a 100 × 50 box gives -3500 and -8500, so
            // both are false and side 2 is chosen.
            bool v = Math.Sign(sx * a + c) == Math.Sign(a * mx + b * my + c);
            if (u && v) return 0;
            else if (u && !v) return 3;
            else if (!u && v) return 1;
            else return 2;
        }

        protected Vector2D GetBorderPoint(int number)
        {
            // 4 wraps to corner 0 so n + 1 works for n = 3; any other number falls to (0, Size.Y).
            switch (number)
            {
                case 0:
                case 4:
                    return new Vector2D(0, 0);
                case 1:
                    return new Vector2D(this.Size.X, 0);
                case 2:
                    return new Vector2D(this.Size.X, this.Size.Y);
                default:
                    return new Vector2D(0, this.Size.Y);
            }
        }
    }
}
