/*
 * Opens the rich text editor for a cubic Bézier connection's label, placed at the element's text
 * position with its text angle and font.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Поведение кубической кривой Безье в режиме редактирования
    /// </summary>
    [DesignTimeBehaviour(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionDesignTimeBehaviour : DesignTimeBehaviour<CubicBezierConnection>
    {
        /// <inheritdoc />
        public override async void ShowEditor(CubicBezierConnection element, string startText)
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
