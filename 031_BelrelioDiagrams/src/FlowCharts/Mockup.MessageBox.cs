/*
 * Sets up message box mockups. A drop resizes the box to 250×150. Editing starts an in-place
 * editor in one of two modes. In-bounds text is edited inside the margin-reduced rectangle with
 * the element's alignments. Text placed outside is edited at a computed anchor point with left
 * alignment. Both modes write the result straight to Text.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// A controller that controls behaviour of a message box mockup, when the component is dropped onto the canvas.
    /// </summary>
    [Initializer(typeof(MockupMessageBox))]
    public class MockupMessageBoxInitializer : Initializer<MockupMessageBox>
    {
        public override void Drop(MockupMessageBox element, Vector2D point)
        {
            base.Drop(element, point);
            // Overrides any size the base initializer set, since it runs afterwards.
            element.Size = new Vector2D(250, 150);
        }
    }

    /// <summary>
    /// A MockupMessageBox design time behaviour.
    /// </summary>
    [DesignTimeBehaviour(typeof(MockupMessageBox))]
    public class MockupMessageBoxDesignTimeBehaviour : DesignTimeBehaviour<MockupMessageBox>
    {
        public override void ShowEditor(MockupMessageBox element, string startText)
        {
            var textEditorExecutor = this.Container.Resolve<ITextEditorExecutor>();
            var startValue = element.Text;
            var doselectall = true;
            // Whitespace-only start text counts as absent, so the existing text is shown and
            // selected.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                startValue = startText;
                doselectall = false;
            }
            // Only InBounds uses the rectangle path; every other placement goes through the
            // anchor-point branch.
            if (element.TextPlacement == TextPlacement.InBounds)
            {
                var marginRect = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));

                textEditorExecutor.EditText(startValue, element.Location, element.Rotation, marginRect, element.VerticalAlignment, element.TextAlignment, element.GetFont(),
                    doselectall, t => { element.Text = t; });
            }
            else
            {
                // The size is multiplied component-wise by the relative position, then shifted;
                // size (250, 150) with relative (1, 0.5) and no displacement anchors at (250, 75).
                var position = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
                // TextPivotPosition replaces the vertical alignment argument, and horizontal
                // alignment is fixed to Left.
                textEditorExecutor.EditText(startValue, element.Location, element.Rotation, position, element.TextPivotPosition, TextAlign.Left, element.GetFont(),
                    doselectall, t => { element.Text = t; });

            }
        }
    }
}
