namespace Belrelio.Drawing
{
    /// <summary>
    /// Gesture data.
    /// </summary>
    public class GestureData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GestureData"/> class.
        /// </summary>
        /// <param name="position">Position of gesture.</param>
        /// <param name="translationDelta">Translation delta.</param>
        /// <param name="scaleDelta">Scale delta.</param>
        public GestureData(Vector2D position, Vector2D translationDelta, double scaleDelta)
        {
            // Immutable once constructed. The properties have private setters only.
            Position = position;
            TranslationDelta = translationDelta;
            ScaleDelta = scaleDelta;
        }

        /// <summary>
        /// Gets position of data.
        /// </summary>
        public Vector2D Position
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets translation delta.
        /// </summary>
        public Vector2D TranslationDelta
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets scale delta.
        /// </summary>
        public double ScaleDelta
        {
            get;
            private set;
        }
    }
}
