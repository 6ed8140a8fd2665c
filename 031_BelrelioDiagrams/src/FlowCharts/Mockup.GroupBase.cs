/*
 * Handles group-based mockups. On drop the element is set to show arrows. The editor opens an
 * in-place text editor. Text kept inside the bounds is edited in the margin-reduced rectangle.
 * Text placed outside is edited at a pivot point derived from the size.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{



    /// <summary>
    /// Initializer for group base mockup
    /// </summary>
    [Initializer(typeof(MockupGroupBase))]
    public class MockupGroupBaseInitializer : Initializer<MockupGroupBase>
    {
        public override void Drop(MockupGroupBase element, Vector2D point)
        {
            base.Drop(element, point);
            // Set after base.Drop so it wins over any base default.
            element.ShowArrows = true;
        }
    }

    /// <summary>
    /// Design time behaviour for MockupGroupbase
    /// </summary>
    [DesignTimeBehaviour(typeof(MockupGroupBase))]
    public class MockupGroupBaseDesignTimeBehaviour : DesignTimeBehaviour<MockupGroupBase>
    {
        public override void ShowEditor(MockupGroupBase element, string startText)
        {
            var textEditorExecutor = this.Container.Resolve<ITextEditorExecutor>();
            var startValue = element.Text;
            // Blank or whitespace startText keeps the current text and selects all of it, while
            // any other text replaces the value unselected.
            var doselectall = true;
            if (!string.IsNullOrWhiteSpace(startText))
            {
                startValue = startText;
                doselectall = false;
            }
            // InBounds edits within a rectangle; any other placement edits at a single point.
            if (element.TextPlacement == TextPlacement.InBounds)
            {
                var marginRect = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));

                textEditorExecutor.EditText(startValue, element.Location, element.Rotation, marginRect, element.VerticalAlignment, element.TextAlignment, element.GetFont(),
                    doselectall, t => { element.Text = t; });
            }
            else
            {
                // Relative position scales each size component; size (200, 100), relative (0.5, 1)
                // and displacement (0, 10) give (100, 110) in element space.
                var position = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
                // Alignment is forced to Left here, and the pivot position decides how the box
                // sits around the point.
                textEditorExecutor.EditText(startValue, element.Location, element.Rotation, position, element.TextPivotPosition, TextAlign.Left, element.GetFont(),
                    doselectall, t => { element.Text = t; });

            }
        }
    }
}
