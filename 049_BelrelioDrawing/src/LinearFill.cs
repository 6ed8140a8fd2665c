/*
 * Two-colour linear gradient given by an angle in degrees over the unit square. Geometry-changing
 * work goes through an equivalent MultiStepLinearFill. ConvertToMultiStepLinear builds it from the
 * two gradient points, with stops at 0 and 1, aligned to the unit square. ApplyTransform
 * transforms that result, so a transformed LinearFill comes back as a different fill type.
 */
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
    [StoredClass("LinearFill")]
    public sealed class LinearFill : FillPattern
    {
        private double angle;
        private Color startColor = Color.Black;
        private Color endColor = Color.Black;

        public LinearFill() { }

        public LinearFill(Color startColor, Color endColor, double angle)
        {
            this.startColor = startColor;
            this.endColor = endColor;
            this.angle = angle;
        }

        [StoredProperty]
        public Color StartColor
        {
            get { return startColor; }
            set
            {
                CheckIsNotSealed();

                if (startColor != value)
                {
                    startColor = value;
                }
            }
        }

        [StoredProperty]
        public Color EndColor
        {
            get { return endColor; }
            set
            {
                CheckIsNotSealed();

                if (endColor != value)
                {
                    endColor = value;
                }
            }
        }

        [StoredProperty]
        public double Angle
        {
            get { return angle; }
            set
            {
                CheckIsNotSealed();

                if (angle != value)
                {
                    angle = value;
                }
            }
        }

        public override Sealable Clone()
        {
            return new LinearFill() { StartColor = StartColor, EndColor = EndColor, Angle = Angle };
        }

        /// <summary>
        /// Start and end lie 0.5 on either side of the square's centre along the angle. With the
        /// usual polar convention, angle 0 gives start (0, 0.5) and end (1, 0.5).
        /// </summary>
        public Vector2D GetStartGradientPoint()
        {
            return new Vector2D(0.5, 0.5) + Vector2D.FromPolar(0.5, GeometryUtilities.ConvertToRadians(Angle + 180));
        }

        public Vector2D GetEndGradientPoint()
        {
            return new Vector2D(0.5, 0.5) + Vector2D.FromPolar(0.5, GeometryUtilities.ConvertToRadians(Angle));
        }

        public override FillPattern ApplyTransform(Belrelio.AffineTransform transform)
        {
            return ConvertToMultiStepLinear().ApplyTransform(transform);
        }

        /// <summary>
        /// Bounds are ignored. A sealed fill is returned as it is, and an unsealed one is copied.
        /// </summary>
        public override FillPattern AlignToBounds(Rectangle2D bounds)
        {
            if (IsSealed) return this;
            return (FillPattern)Clone();
        }

        public override bool IsInAbsoluteCoordinates
        {
            get { return false; }
        }

        public MultiStepLinearFill ConvertToMultiStepLinear()
        {
            var fill = new MultiStepLinearFill()
            {
                StartPoint = GetStartGradientPoint(),
                EndPoint = GetEndGradientPoint()
            };
            fill.Stops.Add(new GradientFillStop(StartColor, 0));
            fill.Stops.Add(new GradientFillStop(EndColor, 1));
            // Aligning to the unit square stretches the gradient line to that square's edges. For
            // angle 0 the points already lie on those edges and stay unchanged.
            return fill.AlignToBounds(new Rectangle2D(0, 0, 1, 1)) as MultiStepLinearFill;
        }


        /// <summary>
        /// Angle is compared exactly, so 0 and 360 count as different fills even though they
        /// produce the same gradient points.
        /// </summary>
        public override bool Equals(object obj)
        {
            var fill = obj as LinearFill;
            if (fill is null) return false;
            return fill.StartColor == StartColor && fill.EndColor == EndColor && fill.angle == angle;
        }

        public override int GetHashCode()
        {
            return StartColor.GetHashCode();
        }

        public override void Visit(IFillPatternVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Averages each channel with integer division, so red 255 and 0 give 127.
        /// </summary>
        public override Color GetReplaceColor()
        {
            var r = (byte)((StartColor.R + EndColor.R) / 2);
            var g = (byte)((StartColor.G + EndColor.G) / 2);
            var b = (byte)((StartColor.B + EndColor.B) / 2);
            return Color.FromArgb((byte)((StartColor.A + EndColor.A) / 2), r, g, b);
        }
    }
}
