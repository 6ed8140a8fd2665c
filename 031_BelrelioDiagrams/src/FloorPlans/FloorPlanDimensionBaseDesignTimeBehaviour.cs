/*
 * Opens the inline text editor for a dimension label at its TextPosition and text angle, centred,
 * in the element's font. Non-blank start text replaces the label and is not all selected. Null or
 * blank start text edits the existing label with all of it selected. The committed text is written
 * back through the callback.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans;

[DesignTimeBehaviour(typeof(FloorPlanDimensionBase))]
public class FloorPlanDimensionBaseDesignTimeBehaviour : DesignTimeBehaviour<FloorPlanDimensionBase>
{
    public override void ShowEditor(FloorPlanDimensionBase element, string? startText)
    {
        var editor = Container.Resolve<ITextEditorExecutor>();
        var text = element.Text;
        bool selectAll = true;
        if (!string.IsNullOrWhiteSpace(startText))
        {
            text = startText;
            selectAll = false;
        }
        editor.EditText(text, element.TextPosition, element.GetTextAngle(), Vector2D.Empty, new Vector2D(0.5, 0.5), TextAlign.Center,
            element.GetFont(), selectAll, t => element.Text = t);
    }
}
