namespace Belrelio.Drawing
{
    using Belrelio.Serialization;

    /// <summary>
    /// Defines margins on all four sides.
    /// </summary>
    [Serializer(typeof(MarginsSerializer))]
    [StoredClass("Margins")]
    public class Margins
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Margins"/> class.
        /// </summary>
        /// <param name="left">Left margin.</param>
        /// <param name="right">Right margin.</param>
        /// <param name="top">Top margin.</param>
        /// <param name="bottom">Bottom margin.</param>
        public Margins(double left, double right, double top, double bottom)
        {
            // Stored as given. Nothing checks the sign or order, so negative margins inflate the
            // rectangle in ApplyMargins instead of deflating it.
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Margins"/> class.
        /// </summary>
        /// <param name="margin">
        /// The margin will be applied to each of four sides.
        /// </param>
        public Margins(double margin)
            : this(margin, margin, margin, margin)
        {
        }

        /// <summary>
        /// Gets the empty margins object.
        /// </summary>
        /// <value>Empty instance of the Margins object.</value>
        public static readonly Margins Empty = new Margins(0);

        /// <summary>
        /// Gets left margin.
        /// </summary>
        public double Left { get; }

        /// <summary>
        /// Gets right margin.
        /// </summary>
        public double Right { get; }

        /// <summary>
        /// Gets top margin.
        /// </summary>
        public double Top { get; }

        /// <summary>
        /// Gets bottom margin.
        /// </summary>
        public double Bottom { get; }

        /// <summary>
        /// Determines whether the specified object is equal to
        /// the current object.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="object"/> object to compare with
        /// the current object.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if specified
        /// object is equal to the current object; otherwise,
        /// <see langword="false"/> .
        /// </returns>
        public override bool Equals(object obj)
        {
            // Exact double comparison of all four sides. GetHashCode uses only Left, so equal
            // margins always hash alike, while margins that differ only in Right, Top or Bottom
            // share a hash.
            return obj is Margins m && this.Left == m.Left &&
                this.Right == m.Right && this.Top == m.Top &&
                    this.Bottom == m.Bottom;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this
        /// instance.</returns>
        public override int GetHashCode() => this.Left.GetHashCode();

        /// <summary>
        /// Deflates rectangle by margins.
        /// </summary>
        /// <param name="origin">Original rectangle.</param>
        /// <returns>New rectangle with new margins.</returns>
        public Rectangle2D ApplyMargins(Rectangle2D origin) =>
            new Rectangle2D(origin.Location + new Vector2D(this.Left, this.Top),
                origin.Size - new Vector2D(this.Left + this.Right, this.Top + this.Bottom));

        /// <summary>
        /// Deflates logical bounds by margins.
        /// </summary>
        /// <param name="bounds">Original logical bounds.</param>
        /// <returns>New logical bounds with new margins.</returns>
        public LogicalBounds ApplyMargins(LogicalBounds bounds) =>
            new LogicalBounds
            {
                Location = bounds.Location +
                    new Vector2D(this.Left, this.Top).Rotate(
                        GeometryUtilities.ConvertToRadians(bounds.Rotation)),
                Size = bounds.Size - new Vector2D(this.Left + this.Right, this.Top + this.Bottom),
                Rotation = bounds.Rotation,
            };

        /// <summary>
        /// Inflates a rectangle by margins.
        /// </summary>
        /// <param name="origin">Deflated rectangle.</param>
        /// <returns>The original rectangle.</returns>
        public Rectangle2D ReverseMargins(Rectangle2D origin) =>
            new Rectangle2D(origin.Location - new Vector2D(this.Left, this.Top),
                origin.Size + new Vector2D(this.Left + this.Right, this.Top + this.Bottom));

        /// <summary>
        /// Finds the sum of two margins.
        /// </summary>
        /// <param name="a">The first margins.</param>
        /// <param name="b">The second margins.</param>
        /// <returns>Sum of margins.</returns>
        public static Margins operator +(Margins a, Margins b) =>
            new Margins(a.Left + b.Left, a.Right + b.Right, a.Top + b.Top, a.Bottom + b.Bottom);

        /// <summary>
        /// Multiplies margins by a constant.
        /// </summary>
        /// <param name="a">Original margins.</param>
        /// <param name="factor">Factor.</param>
        /// <returns>Margins multiplied by a constant.</returns>
        public static Margins operator *(Margins a, double factor) =>
            new Margins(a.Left * factor, a.Right * factor, a.Top * factor, a.Bottom * factor);
    }
}
