/*
 * Opens an in-place text editor for a list mockup. The editor covers the element's margin-reduced
 * rectangle and writes the edited text back to the element.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{

    /// <summary>
    /// Design time behaviour for MockupList
    /// </summary>
    [DesignTimeBehaviour(typeof(MockupList))]
    public class MockupListDesignTimeBehaviour : DesignTimeBehaviour<MockupList>
    {
        public override void ShowEditor(MockupList element, string startText)
        {
            var textEditorExecutor = this.Container.Resolve<ITextEditorExecutor>();
            var startValue = element.Text;
            var doselectall = true;
            // Non-blank start text seeds the editor unselected; otherwise the current text is
            // loaded and fully selected.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                startValue = startText;
                doselectall = false;
            }
            // Local-space rectangle from the origin to Size, shrunk by the text margins; the
            // editor applies Location and Rotation itself.
            var marginRect = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
            textEditorExecutor.EditText(startValue, element.Location, element.Rotation, marginRect, element.VerticalAlignment, element.TextAlignment, element.GetFont(), doselectall, t => { element.Text = t; });
        }
    }
}
