/*
 * Applies recognition to a hand-drawn figure, with a switch to disable it and a smoothness value.
 */
using Belrelio.Drawing.HandDraw;

namespace Belrelio.Drawing;

public interface IApplyRecognizedService
{
    void Apply(HandDrawFigure figure, bool disableRecognition, double smoothness);
}
