/*
 * Opens the in-place text editor for a MockupGroupBase. The editor's layout depends on where the
 * text is placed: inside the shape or at a point relative to it.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.DesignTimeBehaviour(typeof(MockupGroupBase))]
    public class MockupGroupBaseDesignTimeBehaviour : Belrelio.Drawing.DesignTimeBehaviour<MockupGroupBase>
    {
        public override void ShowEditor(MockupGroupBase element, string startText)
        {
            var te = Container.Resolve<ITextEditorExecutor>();
            var text = element.Text;
            var selectAll = true;
            // A non-blank startText replaces the text and turns off select-all. A blank one edits
            // the existing text with everything selected.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                text = startText;
                selectAll = false;
            }

            // Inside placement edits within the element's margin-reduced bounds and uses the
            // element's own alignments.
            if (element.TextPlacement == TextPlacement.Inside)
            {
                var rect = element.TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
                te.EditText(text, element.Location, element.Rotation, rect, element.VerticalAlignment, element.TextAlignment, element.GetFont(), selectAll, t => element.Text = t);
                return;
            }

            // For other placements, the anchor is Size scaled per component by
            // TextRelativePosition, plus TextDisplacement. For example, size (200, 100), relative
            // position (0.5, 1) and displacement (0, 10) give (100, 110). The editor pivots there,
            // with centred text.
            var location = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
            te.EditText(text, element.Location, element.Rotation, location, element.TextPivotPosition, TextAlign.Center, element.GetFont(), selectAll, t => element.Text = t);
        }
    }
}
