/*
 * Editing model holding a gradient fill and the index of the stop being edited.
 */
namespace Belrelio.Drawing;

public interface IGradientFillEditorModel
{
    GradientFillBase Fill { get; set; }
    int StopIndex { set; get; }
}
