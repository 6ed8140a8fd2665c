/*
 * Sets up accordion mockups. On drop, an accordion gets a fixed 250×300 size. Opening the editor
 * starts an in-place text editor over the element's text area.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{

    /// <summary>
    /// Initializer for accordion type menu mockup
    /// </summary>
    [Initializer(typeof(MockupAccordion))]
    public class MockupAccordionInitializer : Initializer<MockupAccordion>
    {
        public override void Drop(MockupAccordion element, Vector2D point)
        {
            base.Drop(element, point);
            // Applied after base.Drop, so this size overrides whatever the base initializer
            // assigned.
            element.Size = new Vector2D(250, 300);
        }
    }

    /// <summary>
    /// Accordion mockup design time behaviour
    /// </summary>
    [DesignTimeBehaviour(typeof(MockupAccordion))]
    public class MockupAccordionDesignTimeBehaviour : DesignTimeBehaviour<MockupAccordion>
    {
        public override void ShowEditor(MockupAccordion element, string startText)
        {
            var textEditorExecutor = this.Container.Resolve<ITextEditorExecutor>();
            var startValue = element.Text;
            // Editing the existing text selects it all; typed start text replaces the value and
            // leaves the selection off.
            var doselectall = true;
            if (!string.IsNullOrWhiteSpace(startText))
            {
                startValue = startText;
                doselectall = false;
            }
            // The edit box is the element's local rectangle from Vector2D.Empty to Size, shrunk by
            // its text margins; Location and Rotation place it on the canvas.
            var marginRect = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
            // The callback writes the edited string straight back to element.Text.
            textEditorExecutor.EditText(startValue, element.Location, element.Rotation, marginRect, element.VerticalAlignment, element.TextAlignment, element.GetFont(), doselectall, t => { element.Text = t; });
        }
    }
}
