/*
 * A number key frame for drawing strokes, interpolated as in DoubleKeyFrame. Clone is overridden
 * so the copy keeps this type.
 */
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.StrokeDrawKeyFrame")]
    public sealed class StrokeDrawKeyFrame : DoubleKeyFrame
    {
        public override KeyFrame Clone()
        {
            return new StrokeDrawKeyFrame
            {
                Time = Time,
                Easing = Easing,
                Value = Value
            };
        }
    }
}
