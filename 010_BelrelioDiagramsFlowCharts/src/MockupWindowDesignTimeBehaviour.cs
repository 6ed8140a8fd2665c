/*
 * Starts in-place editing of a mockup window's text with the editor resolved from the container.
 * The callback passed to EditText stores the result back into element.Text.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(Belrelio.Diagrams.FlowCharts.MockupWindow))]
    public class MockupWindowDesignTimeBehaviour : DesignTimeBehaviour<Belrelio.Diagrams.FlowCharts.MockupWindow>
    {
        public override void ShowEditor(Belrelio.Diagrams.FlowCharts.MockupWindow element, string startText)
        {
            var editor = Container.Resolve<ITextEditorExecutor>();
            var text = element.Text;
            bool selectText = true;
            // If startText is null or whitespace, the element's own text is shown and selected.
            // Any other value becomes the editor's content, with nothing selected.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                text = startText;
                selectText = false;
            }
            Rectangle2D margins;
            if (element.TextPlacement == TextPlacement.InsideOuterBounds)
            {
                // Inside the outer bounds, the editor gets the element's box at the origin, shrunk
                // by TextMargins, with the element's alignments. Otherwise the text is centred at
                // a pivot.
                margins = element.TextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
                editor.EditText(text, element.Location, element.Rotation, margins, element.VerticalAlignment, element.TextAlignment, element.GetFont(), selectText, (t) => { element.Text = t; });
            }
            else
            {
                var displacement = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
                editor.EditText(text, element.Location, element.Rotation, displacement, element.TextPivotPosition, TextAlign.Center, element.GetFont(), selectText, (t) => { element.Text = t; });
            }
        }
    }
}
