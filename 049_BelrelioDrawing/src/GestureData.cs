/*
 * Carries one gesture step: a position, a translation delta and a scale delta, all set through the
 * constructor and read-only from outside.
 */
namespace Belrelio.Drawing
{
    public class GestureData
    {
        public GestureData(Vector2D position, Vector2D translationDelta, double scaleDelta)
        {
            this.Position = position;
            this.TranslationDelta = translationDelta;
            this.ScaleDelta = scaleDelta;
        }

        public Vector2D Position { get; private set; }
        public Vector2D TranslationDelta { get; private set; }
        public double ScaleDelta { get; private set; }
    }
}
