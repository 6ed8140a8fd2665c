/*
 * Opens the in-place text editor for a tab control mockup. Depending on TextPlacement, the editor
 * either fills a box inset by margins or is anchored at a pivot. The edited text is written back
 * to element.Text through the callback.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(Belrelio.Diagrams.FlowCharts.MockupTabControl))]
    public class MockupTabControlDesignTimeBehaviour : DesignTimeBehaviour<Belrelio.Diagrams.FlowCharts.MockupTabControl>
    {
        public override void ShowEditor(Belrelio.Diagrams.FlowCharts.MockupTabControl element, string startText)
        {
            var editor = Container.Resolve<ITextEditorExecutor>();
            var text = element.Text;
            bool selectText = true;
            // A startText that is not blank replaces the current text and turns off selection, so
            // editing continues from what was typed.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                text = startText;
                selectText = false;
            }
            Rectangle2D margins;
            if (element.TextPlacement == TextPlacement.InsideOuterBounds)
            {
                margins = element.TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
                editor.EditText(text, element.Location, element.Rotation, margins, element.VerticalAlignment, element.TextAlignment, element.GetFont(), selectText, (t) => { element.Text = t; });
            }
            else
            {
                // The anchor is Size scaled per axis by TextRelativePosition, plus
                // TextDisplacement. For example, Size (200, 80), position (0.5, 1) and
                // displacement (0, 10) give (100, 90).
                var displacement = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
                editor.EditText(text, element.Location, element.Rotation, displacement, element.TextPivotPosition, TextAlign.Center, element.GetFont(), selectText, (t) => { element.Text = t; });
            }
        }
    }
}
