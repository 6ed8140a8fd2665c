/*
 * Opens the in-place text editor for a MockupGroupbox. It uses bounded editing when the text sits
 * inside the shape and anchored editing otherwise.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.DesignTimeBehaviour(typeof(MockupGroupbox))]
    public class MockupGroupboxDesignTimeBehaviour : Belrelio.Drawing.DesignTimeBehaviour<MockupGroupbox>
    {
        public override void ShowEditor(MockupGroupbox element, string startText)
        {
            var te = Container.Resolve<ITextEditorExecutor>();
            var text = element.Text;
            var selectAll = true;
            // Typed start text replaces the current text without selection. A blank start edits
            // the current text with all of it selected.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                text = startText;
                selectAll = false;
            }

            // Inside placement uses the margin-reduced local rectangle and the element's vertical
            // and text alignments. The method returns here.
            if (element.TextPlacement == TextPlacement.Inside)
            {
                var rect = element.TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
                te.EditText(text, element.Location, element.Rotation, rect, element.VerticalAlignment, element.TextAlignment, element.GetFont(), selectAll, t => element.Text = t);
                return;
            }

            // The anchor is Size times TextRelativePosition per component, plus TextDisplacement.
            // For example, (250, 300) × (0, 0) + (5, −15) = (5, −15). Text is then centred on
            // TextPivotPosition.
            var location = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
            te.EditText(text, element.Location, element.Rotation, location, element.TextPivotPosition, TextAlign.Center, element.GetFont(), selectAll, t => element.Text = t);
        }
    }
}
