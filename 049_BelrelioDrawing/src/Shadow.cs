namespace Belrelio.Drawing
{
    /// <summary>
    /// Defines how shape is being shadowed.
    /// </summary>
    public sealed class Shadow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Shadow"/> class.
        /// </summary>
        /// <param name="color">Shadow color.</param>
        /// <param name="offset">Shadow offset.</param>
        /// <param name="blur">Blur factor.</param>
        /// <param name="opacity">Opacity factor.</param>
        public Shadow(Color color, Vector2D offset, double blur, double opacity)
        {
            // Stored as given, and nothing checks the range of blur or opacity.
            this.Color = color;
            this.Offset = offset;
            this.Blur = blur;
            this.Opacity = opacity;
        }

        /// <summary>
        /// Gets shadow color.
        /// </summary>
        public Color Color { get; }

        /// <summary>
        /// Gets shadow offset.
        /// </summary>
        public Vector2D Offset { get; }

        /// <summary>
        /// Gets blur factor.
        /// </summary>
        public double Blur { get; }

        /// <summary>
        /// Gets opacity factor.
        /// </summary>
        public double Opacity { get; }
    }
}
