/*
 * Opens the in-place text editor for a MockupAccordion. The edited text is written back to the
 * element's Text.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    [Belrelio.Drawing.DesignTimeBehaviour(typeof(MockupAccordion))]
    public class MockupAccordionDesignTimeBehaviour : Belrelio.Drawing.DesignTimeBehaviour<MockupAccordion>
    {
        public override void ShowEditor(MockupAccordion element, string startText)
        {
            var te = Container.Resolve<ITextEditorExecutor>();
            var text = element.Text;
            var selectAll = true;
            // With a blank or whitespace startText, the current text is edited with all of it
            // selected. Otherwise, typing starts from startText and nothing is selected.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                text = startText;
                selectAll = false;
            }
            // The edit box lies in element-local space, from the origin to Size, shrunk by
            // TextMargins.
            var rect = element.TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));

            te.EditText(text, element.Location, element.Rotation, rect, element.VerticalAlignment, element.TextAlignment, element.GetFont(), selectAll, t => element.Text = t);
        }
    }
}
