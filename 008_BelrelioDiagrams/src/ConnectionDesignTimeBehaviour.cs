/*
 * Opens the rich-text editor for a Connection's label at its TextPosition. The editor is rotated
 * by the connection's text angle and centred on that point through a (0.5, 0.5) pivot and centre
 * alignment. Because the method is async void, callers return before editing ends.
 */
using System;
namespace Belrelio.Diagrams
{
    using Belrelio.Drawing;

    [DesignTimeBehaviour(typeof(Connection))]
    public class ConnectionDesignTimeBehaviour : DesignTimeBehaviour<Connection>
    {
        public override async void ShowEditor(Connection element, string startText)
        {
            PositionedRichTextEditorParameters parameters = new PositionedRichTextEditorParameters()
            {
                Translate = Vector2D.Empty,
                Angle = element.GetTextAngle(),
                Font = element.GetFont(),
                TextPosition = element.TextPosition,
                TextAlign = TextAlign.Center,
                TextPivot = new Vector2D(0.5, 0.5)
            };
            await RichTextEditorUtilities.EditText(this.Container, element, parameters, startText);
        }
    }
}
