/*
 * Opens the bounded rich-text editor over a swimlane's text. For horizontal lanes, the editor
 * frame is moved, rotated by a further -90 degrees and given bounds with width and height swapped
 * before editing starts.
 */
using System;
using Belrelio.Diagrams.Design;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Provides a design-time behaviour for the <see cref="SwimlaneBase"/> class.
    /// </summary>
    [DesignTimeBehaviour(typeof(SwimlaneBase))]
    public class SwimlaneBaseDesignTimeBehaviour : DesignTimeBehaviour<SwimlaneBase>
    {
        public override async void ShowEditor(SwimlaneBase element, string startText)
        {
            var location = element.Location;
            var angle = element.Rotation;
            var textBounds = element.TextBounds;

            // Example: an unrotated 320x240 lane at (0,0) gets location (0,240), angle -90, and
            // text bounds whose width and height are exchanged, placed at the origin.
            if (element.Orientation == SwimlaneOrientation.Horizontal)
            {
                location = location + new Vector2D(0, element.Size.Y).Rotate(element.Rotation);
                angle -= 90;
                textBounds = new Rectangle2D(Vector2D.Empty, new Vector2D(textBounds.Size.Y, textBounds.Size.X));
            }

            await 
                RichTextEditorUtilities.EditText(Container, element, 
                    new BoundedRichTextEditorParameters
                    {
                        Translate = location, Angle = angle, Font = element.GetFont(),
                        Bounds = textBounds, VerticalAlignment = element.VerticalAlignment,
                        TextAlign = element.TextAlignment
                    }, startText);
        }
    }
}
