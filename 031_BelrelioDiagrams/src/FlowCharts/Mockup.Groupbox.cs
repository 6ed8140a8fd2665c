/*
 * Handles group box mockups. A drop sizes the box to 250×300. Editing opens an in-place editor,
 * either inside the margin-reduced bounds or anchored at a point computed from the size.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{



    /// <summary>
    /// Initializer for group box mockup
    /// </summary>
    [Initializer(typeof(MockupGroupbox))]
    public class MockupGroupboxInitializer : Initializer<MockupGroupbox>
    {
        public override void Drop(MockupGroupbox element, Vector2D point)
        {
            base.Drop(element, point);
            // Runs after base.Drop, replacing the base size.
            element.Size = new Vector2D(250, 300);
        }
    }

    /// <summary>
    /// Design time behaviour for MockupGroupbox
    /// </summary>
    [DesignTimeBehaviour(typeof(MockupGroupbox))]
    public class MockupGroupboxDesignTimeBehaviour : DesignTimeBehaviour<MockupGroupbox>
    {
        public override void ShowEditor(MockupGroupbox element, string startText)
        {
            var textEditorExecutor = this.Container.Resolve<ITextEditorExecutor>();
            var startValue = element.Text;
            // Starting from typed characters skips select-all so they are not overwritten by the
            // next keystroke.
            var doselectall = true;
            if (!string.IsNullOrWhiteSpace(startText))
            {
                startValue = startText;
                doselectall = false;
            }
            if (element.TextPlacement == TextPlacement.InBounds)
            {
                // Local rectangle from the origin to Size, shrunk by the text margins.
                var marginRect = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));

                textEditorExecutor.EditText(startValue, element.Location, element.Rotation, marginRect, element.VerticalAlignment, element.TextAlignment, element.GetFont(),
                    doselectall, t => { element.Text = t; });
            }
            else
            {
                // Example: size (250, 300), relative (0, 0), displacement (5, -20) puts the anchor
                // at (5, -20), which lies outside the box.
                var position = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
                // The pivot and a fixed left alignment place the editor; the element's own
                // TextAlignment is not used on this path.
                textEditorExecutor.EditText(startValue, element.Location, element.Rotation, position, element.TextPivotPosition, TextAlign.Left, element.GetFont(),
                    doselectall, t => { element.Text = t; });

            }
        }
    }
}
