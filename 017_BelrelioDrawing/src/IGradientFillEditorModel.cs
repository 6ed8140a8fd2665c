/*
 * Editor state holding a gradient fill and the index of a stop.
 */
namespace Belrelio.Drawing
{
    public interface IGradientFillEditorModel
    {
        GradientFillBase Fill { get; set; }
        int StopIndex { get; set; }
    }
}
