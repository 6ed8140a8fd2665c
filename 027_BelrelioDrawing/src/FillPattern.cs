namespace Belrelio.Drawing
{
    using System.Windows.Media;
    using Belrelio;

    /// <summary>
    /// The FillPattern class.
    /// </summary>
    public abstract class FillPattern : Immutable
    {
        /// <summary>
        /// The brush.
        /// </summary>
        private Brush brush;

        #region Well-known fill patterns

        /// <summary>
        /// Gets the transparent fill.
        /// </summary>
        public static readonly FillPattern Transparent = new SolidFill(Colors.Transparent).GetSealedVersion();

        /// <summary>
        /// Gets the white color.
        /// </summary>
        public static readonly FillPattern White = new SolidFill(Colors.White).GetSealedVersion();

        /// <summary>
        /// Gets the black color.
        /// </summary>
        public static readonly FillPattern Black = new SolidFill(Colors.Black).GetSealedVersion();

        /// <summary>
        /// Gets the blue color.
        /// </summary>
        public static readonly FillPattern Blue = new SolidFill(Colors.Blue).GetSealedVersion();

        /// <summary>
        /// Gets the brown color.
        /// </summary>
        public static readonly FillPattern Brown = new SolidFill(Colors.Brown).GetSealedVersion();

        /// <summary>
        /// Gets the cyan color.
        /// </summary>
        public static readonly FillPattern Cyan = new SolidFill(Colors.Cyan).GetSealedVersion();

        /// <summary>
        /// Gets the dark gray color.
        /// </summary>
        public static readonly FillPattern DarkGray = new SolidFill(Colors.DarkGray).GetSealedVersion();

        /// <summary>
        /// Gets the gray color.
        /// </summary>
        public static readonly FillPattern Gray = new SolidFill(Colors.Gray).GetSealedVersion();

        /// <summary>
        /// Gets the green color.
        /// </summary>
        public static readonly FillPattern Green = new SolidFill(Colors.Green).GetSealedVersion();

        /// <summary>
        /// Gets the light gray color.
        /// </summary>
        public static readonly FillPattern LightGray = new SolidFill(Colors.LightGray).GetSealedVersion();

        /// <summary>
        /// Gets the magenta color.
        /// </summary>
        public static readonly FillPattern Magenta = new SolidFill(Colors.Magenta).GetSealedVersion();

        /// <summary>
        /// Gets the orange color.
        /// </summary>
        public static readonly FillPattern Orange = new SolidFill(Colors.Orange).GetSealedVersion();

        /// <summary>
        /// Gets the purple color.
        /// </summary>
        public static readonly FillPattern Purple = new SolidFill(Colors.Purple).GetSealedVersion();

        /// <summary>
        /// Gets the red color.
        /// </summary>
        public static readonly FillPattern Red = new SolidFill(Colors.Red).GetSealedVersion();

        /// <summary>
        /// Gets the yellow color.
        /// </summary>
        public static readonly FillPattern Yellow = new SolidFill(Colors.Yellow).GetSealedVersion();

        #endregion

        /// <summary>
        /// Gets wpf brush of this instance.
        /// </summary>
        /// <returns>Wpf brush.</returns>
        protected abstract Brush GetBrushInternal();

        /// <summary>
        /// Clear brush.
        /// </summary>
        protected void ClearBrush()
        {
            // Setters call this before changing a field, so the next GetBrush builds a new brush
            // from the new values instead of returning the stale frozen one.
            this.brush = null;
        }

        /// <summary>
        /// Gets wpf brush of this instance.
        /// </summary>
        /// <returns>Wpf brush.</returns>
        public Brush GetBrush()
        {
            // The brush is built lazily once and cached; a null cache is the only signal that it
            // must be rebuilt.
            if (this.brush == null)
            {
                this.brush = this.GetBrushInternal();
                // Freezing makes the cached WPF brush read-only, so it can be shared across
                // elements and threads; the cache is replaced through ClearBrush, never edited.
                this.brush.Freeze();
            }

            return this.brush;
        }

        /// <summary>
        /// Determines whether the specified fill pattern is transparent.
        /// </summary>
        /// <param name="fillPattern">The fill pattern.</param>
        /// <returns>true - if the fill is full transparent, otherwise false.</returns>
        public static bool IsTransparent(FillPattern fillPattern)
        {
            // Only a solid fill with alpha 0 counts as transparent; gradients return false even
            // when every stop is fully transparent, and a null argument also returns false.
            if (fillPattern is SolidFill)
            {
                return (fillPattern as SolidFill).Color.A == 0;
            }

            return false;
        }

        /// <summary>
        /// Accepts visitor.
        /// </summary>
        /// <param name="visitor">The fill pattern visitor.</param>
        public abstract void Visit(IFillPatternVisitor visitor);
    }
}
