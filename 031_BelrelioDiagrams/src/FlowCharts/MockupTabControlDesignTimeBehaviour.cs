/*
 * Opens an in-place text editor for a mockup tab control and writes the edited string back to the
 * element's Text through a callback. The editor service is resolved from the container on each
 * call. The starting text is either the element's current text or a non-blank caller-supplied
 * string. The text placement mode decides whether the editor gets a bounded rectangle or a single
 * anchor point.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    #region MockupTabControl

    [DesignTimeBehaviour(typeof(MockupTabControl))]
    public class MockupTabControlDesignTimeBehaviour : DesignTimeBehaviour<MockupTabControl>
    {
        /// <summary>
        /// Показывает редактор текста
        /// </summary>
        /// <param name="element">Изменяемый элемент</param>
        /// <param name="startText">Стартовое значение вводимые редактором текста</param>
        public override void ShowEditor( MockupTabControl element, string startText )
        {
            var editor = Container.Resolve<ITextEditorExecutor>();

            string currentText = element.Text;
            // The flag passed to EditText stays true only when startText is null, empty or
            // whitespace, so the editor opens on the existing Text; a starting string such as "a"
            // replaces it and clears the flag.
            var isStartText = true;
            if (!string.IsNullOrWhiteSpace(startText))
            {
                currentText = startText;
                isStartText = false;
            }

            // Non-Arbitrarily placements edit inside the margin-reduced element rectangle;
            // Arbitrarily placement edits at a point.
            if (element.TextPlacement != TextPlacement.Arbitrarily)
            {
                // The rectangle begins at the local origin with the element's size, so it is in
                // element-local coordinates; Location and Rotation are passed separately.
                var textRect = element.ActualTextMargins.ApplyMargins(new Rectangle2D(Vector2D.Empty, element.Size));
                editor.EditText(
                    currentText, element.Location, element.Rotation, textRect, element.VerticalAlignment,
                    element.TextAlignment, element.GetFont(), isStartText, t =>
                    {
                        element.Text = t;
                    } );
            }
            else
            {
                // Example: size (200,100), relative position (0.5,0.5) and displacement (5,0) give
                // the anchor (105,50).
                var arbitraryTextPosition = element.Size.MultiplyComponents(element.TextRelativePosition) + element.TextDisplacement;
                editor.EditText( currentText, element.Location, element.Rotation, arbitraryTextPosition, element.TextPivotPosition, TextAlign.Left, element.GetFont(), isStartText, t =>
                {
                    element.Text = t;
                } );
            }
        }
    }

    #endregion
}
