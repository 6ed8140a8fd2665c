/*
 * Opens the in-place text editor for a MockupList, within its margin-reduced bounds. The edited
 * text is written back to Text.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.DesignTimeBehaviour(typeof(MockupList))]
    public class MockupListDesignTimeBehaviour : Belrelio.Drawing.DesignTimeBehaviour<MockupList>
    {
        public override void ShowEditor(MockupList element, string startText)
        {
            var te = Container.Resolve<ITextEditorExecutor>();
            var text = element.Text;
            var selectAll = true;
            // Whitespace-only start text counts as none: the existing text is edited with all of
            // it selected. Otherwise, startText replaces it and nothing is selected.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                text = startText;
                selectAll = false;
            }
            // The rectangle runs from the local origin to Size, inset by TextMargins.
            var rect = element.TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));

            te.EditText(text, element.Location, element.Rotation, rect, element.VerticalAlignment, element.TextAlignment, element.GetFont(), selectAll, t => element.Text = t);
        }
    }
}
