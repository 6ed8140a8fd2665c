/*
 * Opens the rich-text editor for a cubic Bezier connection's label. The set-up matches the one for
 * Connection: it sits at TextPosition with no translation, uses the text angle and font, is
 * left-aligned, and is pivoted at the text's centre.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(CubicBezierConnection))]
    public class CubicBezierConnectionDesignTimeBehaviour : DesignTimeBehaviour<CubicBezierConnection>
    {
        public override async void ShowEditor(CubicBezierConnection element, string startText)
        {
            await RichTextEditorUtilities.EditText(Container, element,
                new PositionedRichTextEditorParameters()
                {
                    Translate = Vector2D.Empty,
                    Angle = element.GetTextAngle(),
                    Font = element.GetFont(),
                    TextPosition = element.TextPosition,
                    TextAlign = TextAlign.Left,
                    TextPivot = new Vector2D(0.5, 0.5)
                }, startText);
        }
    }
}
