namespace Belrelio.Drawing
{
    using System.Windows.Media;
    using Belrelio;
    using Belrelio.Serialization;

    /// <summary>
    /// The LinearFill class.
    /// </summary>
    [StoredClass("LinearFill")]
    public sealed class LinearFill : FillPattern
    {
        /// <summary>
        /// The angle.
        /// </summary>
        private double angle;

        /// <summary>
        /// The start color.
        /// </summary>
        private Color startColor = Colors.Black;

        /// <summary>
        /// The end color.
        /// </summary>
        private Color endColor = Colors.Black;

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearFill"/> class.
        /// </summary>
        public LinearFill()
        {    
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearFill"/> class.
        /// </summary>
        /// <param name="startColor">Color of the start.</param>
        /// <param name="endColor">Color of the end.</param>
        /// <param name="angle">The angle.</param>
        public LinearFill(Color startColor, Color endColor, double angle)
        {
            // Fields are set directly, so this constructor neither checks sealing nor clears a
            // cached brush; none exists yet on a new instance.
            this.startColor = startColor;
            this.endColor = endColor;
            this.angle = angle;
        }

        /// <summary>
        /// Gets or sets the start color.
        /// </summary>
        [StoredProperty]
        public Color StartColor
        {
            get
            {
                return this.startColor;
            }

            set
            {
                this.CheckIsNotSealed();

                if (this.startColor != value)
                {
                    this.ClearBrush();
                    this.startColor = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the end color.
        /// </summary>
        [StoredProperty]
        public Color EndColor
        {
            get
            {
                return this.endColor;
            }

            set
            {
                this.CheckIsNotSealed();

                if (this.endColor != value)
                {
                    this.ClearBrush();
                    this.endColor = value;
                }
            }
        }

        /// <summary>
        /// Angle in degree.
        /// </summary>
        [StoredProperty]
        public double Angle
        {
            get
            {
                return this.angle;
            }

            set
            {
                this.CheckIsNotSealed();

                if (this.angle != value)
                {
                    this.ClearBrush();
                    this.angle = value;
                }
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>New instance.</returns>
        public override Immutable Clone()
        {
            return new LinearFill { StartColor = this.StartColor, EndColor = this.EndColor, Angle = this.Angle };
        }

        /// <summary>
        /// Gets the start gradient point.
        /// </summary>
        /// <returns>Start gradient point.</returns>
        public Vector2D GetStartGradientPoint()
        {
            // Start and end points lie on a circle of radius 0.5 around the centre of the unit
            // box, opposite each other. For Angle 0 the end is (1, 0.5) and the start is (0, 0.5).
            return new Vector2D(0.5, 0.5) + Vector2D.FromPolar(0.5, GeometryUtilities.ConvertToRadians(Angle + 180));
        }

        /// <summary>
        /// Gets the end gradient point.
        /// </summary>
        /// <returns>End gradient point.</returns>
        public Vector2D GetEndGradientPoint()
        {
            return new Vector2D(0.5, 0.5) + Vector2D.FromPolar(0.5, GeometryUtilities.ConvertToRadians(Angle));
        }

        #region Overridden

        /// <summary>
        /// Gets wpf brush of this instance.
        /// </summary>
        /// <returns>Wpf brush.</returns>
        protected override Brush GetBrushInternal()
        {
            var startPoint = this.GetStartGradientPoint();
            var endPoint = this.GetEndGradientPoint();

            // Two stops at offsets 0 and 1 make the gradient run the full distance from the start
            // point to the end point.
            var result = new LinearGradientBrush(new GradientStopCollection { new GradientStop { Color = this.StartColor, Offset = 0 }, new GradientStop { Color = this.EndColor, Offset = 1 } }, 0)
            {
                StartPoint = startPoint, EndPoint = endPoint
            };

            return result;
        }

        /// <summary>
        /// Converts to multi step linear.
        /// </summary>
        /// <returns>The multi step linear fill.</returns>
        public MultiStepLinearFill ConvertToMultiStepLinear()
        {
            // The multi-step fill gets the same points and end colours, so both fills draw the
            // same gradient.
            var result = new MultiStepLinearFill { StartPoint = this.GetStartGradientPoint(), EndPoint = this.GetEndGradientPoint() };
            result.Stops.Add(new GradientFillStop(this.StartColor, 0));
            result.Stops.Add(new GradientFillStop(this.EndColor, 1));

            return result;
        }

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>true if obj and this instance are the same type and represent the same value; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            var linearFill = obj as LinearFill;

            if (linearFill == null)
            {
                return false;
            }

            // Equals compares all three values while the hash uses only the start colour; equal
            // fills still hash the same, so this is consistent.
            return linearFill.StartColor == this.StartColor && linearFill.EndColor == this.EndColor && linearFill.angle == this.angle;
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            return this.StartColor.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Accepts visitor.
        /// </summary>
        /// <param name="visitor">The fill pattern visitor.</param>
        public override void Visit(IFillPatternVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
