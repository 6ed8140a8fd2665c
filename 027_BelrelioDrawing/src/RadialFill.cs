namespace Belrelio.Drawing
{
    using System.Linq;
    using System.Windows.Media;
    using Belrelio.Serialization;

    /// <summary>
    /// The radial fill.
    /// </summary>
    [StoredClass("RadialFill")]
    public sealed class RadialFill : FillPattern, IGradientFillStopFill
    {
        /// <summary>
        /// The stops.
        /// </summary>
        private GradientFillStopCollection stops = new GradientFillStopCollection();

        /// <summary>
        /// The center.
        /// </summary>
        private Vector2D center = new Vector2D(0.5, 0.5);

        /// <summary>
        /// The focuse.
        /// </summary>
        private Vector2D focal = new Vector2D(0.5, 0.5);

        /// <summary>
        /// The radius.
        /// </summary>
        private double radius = 0.5;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadialFill"/> class.
        /// </summary>
        public RadialFill()
        {
        }

        /// <summary>
        /// Gets the stops.
        /// </summary>
        [StoredProperty]
        public GradientFillStopCollection Stops
        {
            get { return this.stops; }
        }

        #region Radial information

        /// <summary>
        /// Gets or sets the center.
        /// </summary>
        [StoredProperty]
        public Vector2D Center
        {
            get
            {
                return this.center;
            }

            set
            {
                // Throws once the fill is sealed, so shared instances such as the well-known fills
                // cannot be changed after sealing.
                this.CheckIsNotSealed();

                // Equal values skip ClearBrush, so an unchanged assignment keeps the cached brush.
                if (this.center != value)
                {
                    this.ClearBrush();
                    this.center = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the focal.
        /// </summary>
        [StoredProperty]
        public Vector2D Focal
        {
            get
            {
                return this.focal;
            }

            set
            {
                this.CheckIsNotSealed();

                if (this.focal != value)
                {
                    this.ClearBrush();
                    this.focal = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the radius.
        /// </summary>
        [StoredProperty]
        public double Radius
        {
            get
            {
                return this.radius;
            }

            set
            {
                this.CheckIsNotSealed();

                if (this.radius != value)
                {
                    this.ClearBrush();
                    this.radius = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Internals the seal.
        /// </summary>
        protected override void SealInternal()
        {
            base.SealInternal();

            // The stop collection is sealed with the fill, so a sealed fill's gradient cannot
            // change through its stops either.
            this.Stops.Seal();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>New instance.</returns>
        public override Immutable Clone()
        {
            // The clone starts unsealed, so its setters run without throwing even when this
            // instance is sealed.
            var result = new RadialFill();

            result.Center = this.Center;
            result.Focal = this.Focal;
            result.Radius = this.Radius;

            // Stops are copied into the clone's own collection rather than shared, so the clone
            // stays editable after this instance is sealed.
            this.Stops.CloneTo(result.Stops);

            return result;
        }

        #region Overridden

        /// <summary>
        /// Gets wpf brush of this instance.
        /// </summary>
        /// <returns>Wpf brush.</returns>
        protected override Brush GetBrushInternal()
        {
            var stopCollection = new GradientStopCollection();

            foreach (var pair in this.Stops)
            {
                // Stops are passed to WPF in collection order; Offset keeps each stop's position.
                stopCollection.Add(new GradientStop { Color = pair.Color, Offset = pair.Offset });
            }

            // Center, focal and radius are relative to the filled shape's bounds, so the defaults
            // of 0.5 centre the gradient and reach the box edges; one radius is used for both
            // axes.
            return new RadialGradientBrush(stopCollection) { Center = this.Center, GradientOrigin = this.Focal, RadiusX = this.Radius, RadiusY = this.Radius };
        }

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>true if obj and this instance are the same type and represent the same value; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type check means a derived type never compares equal to a RadialFill.
            if (obj.GetType() != typeof(RadialFill))
            {
                return false;
            }

            return this.Equals((RadialFill)obj);
        }

        /// <summary>
        /// Equalses the specified other.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>true - if the instances are equal, otherwise false.</returns>
        public bool Equals(RadialFill other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Stops are compared pairwise in order, so the same stops in a different order are not
            // equal.
            if (other.Stops.Count != this.Stops.Count)
            {
                return false;
            }

            for (var i = 0; i < this.Stops.Count; i++)
            {
                if (!other.Stops[i].Equals(this.Stops[i]))
                {
                    return false;
                }
            }

            return other.center.Equals(this.center) && other.focal.Equals(this.focal) && other.radius.Equals(this.radius);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The stops field is always set by its initializer, so the null branch here does
                // not run in practice.
                int result = (this.stops != null ? this.stops.GetHashCode() : 0);
                result = (result * 397) ^ this.center.GetHashCode();
                result = (result * 397) ^ this.focal.GetHashCode();
                result = (result * 397) ^ this.radius.GetHashCode();
                return result;
            }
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
