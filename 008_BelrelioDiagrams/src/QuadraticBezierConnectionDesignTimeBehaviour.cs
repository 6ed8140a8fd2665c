/*
 * Opens the rich text editor for a quadratic Bézier connection's label, using the element's text
 * position, text angle and font.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Поведение квадратической кривой Безье в режиме редактирования
    /// </summary>
    [DesignTimeBehaviour(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionDesignTimeBehaviour : DesignTimeBehaviour<QuadraticBezierConnection>
    {
        /// <inheritdoc />
        public override async void ShowEditor(QuadraticBezierConnection element, string startText)
        {
            // The method is async void, so callers cannot await the edit. There is no translation,
            // and the pivot (0.5, 0.5) centres the text on its position.
            await RichTextEditorUtilities.EditText(Container, element,
                new PositionedRichTextEditorParameters()
                {
                    Translate = Vector2D.Empty,
                    Angle = element.GetTextAngle(),
                    Font = element.GetFont(),
                    TextPosition = element.TextPosition,
                    TextAlign = TextAlign.Center,
                    TextPivot = new Vector2D(0.5, 0.5)
                }, startText);
        }
    }
}
