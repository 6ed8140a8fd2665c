/*
 * Opens the rich text editor for a quadratic Bezier connection's label. The editor uses the
 * connection's font, text angle and stored text position, with left alignment, a centered pivot
 * and no translation, and it is seeded with startText.
 */
using System;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Design time behaviour for <see cref="QuadraticBezierConnection"/>.
    /// </summary>
    [DesignTimeBehaviour(typeof(QuadraticBezierConnection))]
    public class QuadraticBezierConnectionDesignTimeBehaviour : DesignTimeBehaviour<QuadraticBezierConnection>
    {
        /// <inheritdoc/>
        public async override void ShowEditor(QuadraticBezierConnection element, string startText)
        {
            // Because the method is async void, it returns to its caller as soon as EditText first
            // yields.
            await RichTextEditorUtilities.EditText(Container, element, new PositionedRichTextEditorParameters()
            {
                Font = element.GetFont(),
                Angle = element.GetTextAngle(),
                TextAlign = TextAlign.Left,
                TextPivot = new Vector2D(0.5, 0.5),
                Translate = Vector2D.Empty,
                TextPosition = element.TextPosition
            }, startText);
        }
    }
}
