/*
 * Opens an in-place rich text editor for an arrow's label, placed at the element's text position,
 * rotated to its text angle and centred on that point.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [DesignTimeBehaviour(typeof(ArrowBase))]
    public class ArrowBaseDesignTimeBehaviour : DesignTimeBehaviour<ArrowBase>
    {
        /// <summary>
        /// The whole offset goes into Translate, so the editor's own TextPosition stays empty, and
        /// a (0.5, 0.5) pivot centres the text box on it.
        /// </summary>
        public override async void ShowEditor(ArrowBase element, string startText) =>
            await Container.EditText(element,
                new PositionedRichTextEditorParameters
                {
                    Translate = element.TextPosition,
                    Angle = element.GetTextAngle(),
                    Font = element.GetFont(),
                    TextPosition = Vector2D.Empty,
                    TextAlign = TextAlign.Center,
                    TextPivot = new Vector2D(0.5, 0.5),
                },
                startText);
    }
}
