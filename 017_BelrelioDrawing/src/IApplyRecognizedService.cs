/*
 * Applies a recognized hand-drawn figure using a recognition flag and a smoothness value.
 */
using Belrelio.Drawing.HandDraw;

namespace Belrelio.Drawing
{
    public interface IApplyRecognizedService
    {
        void Apply(HandDrawFigure figure, bool disableRecognition, double smoothness);
    }
}
