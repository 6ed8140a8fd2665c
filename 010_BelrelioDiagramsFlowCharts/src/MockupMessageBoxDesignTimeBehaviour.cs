/*
 * Opens the in-place text editor for a MockupMessageBox. It edits inside the shape's bounds or at
 * an anchored point, depending on TextPlacement.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.DesignTimeBehaviour(typeof(MockupMessageBox))]
    public class MockupMessageBoxDesignTimeBehaviour : Belrelio.Drawing.DesignTimeBehaviour<MockupMessageBox>
    {
        public override void ShowEditor(MockupMessageBox element, string startText)
        {
            var te = Container.Resolve<ITextEditorExecutor>();
            var text = element.Text;
            var selectAll = true;
            // With real start text, the editor opens on that text with no selection. With blank
            // start text, it selects the whole existing text.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                text = startText;
                selectAll = false;
            }

            // For inside text, the editor uses the margin-reduced local bounds, then returns.
            if (element.TextPlacement == TextPlacement.Inside)
            {
                var rect = element.TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
                te.EditText(text, element.Location, element.Rotation, rect, element.VerticalAlignment, element.TextAlignment, element.GetFont(), selectAll, t => element.Text = t);
                return;
            }

            // Otherwise, the anchor is Size scaled by TextRelativePosition, plus TextDisplacement.
            // For example, (250, 150) × (0.5, 0) + (0, −8) = (125, −8). The text is centred about
            // TextPivotPosition.
            var location = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
            te.EditText(text, element.Location, element.Rotation, location, element.TextPivotPosition, TextAlign.Center, element.GetFont(), selectAll, t => element.Text = t);
        }
    }
}
