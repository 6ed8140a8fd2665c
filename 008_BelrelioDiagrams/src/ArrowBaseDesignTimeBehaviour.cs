/*
 * Opens the rich text editor for an arrow's label, placed at the arrow's text position and turned
 * by its text angle, using the arrow's font.
 */
using System;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(ArrowBase))]
    public class ArrowBaseDesignTimeBehaviour : DesignTimeBehaviour<ArrowBase>
    {
        public async override void ShowEditor(ArrowBase element, string startText)
        {
            await RichTextEditorUtilities.EditText(Container, element,
                new PositionedRichTextEditorParameters()
                {
                    Translate = element.TextPosition,
                    Angle = element.GetTextAngle(),
                    Font = element.GetFont(),
                    TextPosition = Vector2D.Empty,
                    TextAlign = TextAlign.Center,
                    TextPivot = new Vector2D(0.5, 0.5)
                },
                startText);
        }
    }
}
