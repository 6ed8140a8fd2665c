/*
 * Opens an in-place rich text editor for a circuit element's label. The editor is unrotated,
 * untranslated and centred on the label's anchor point.
 */
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    using Belrelio.Drawing;

    [DesignTimeBehaviour(typeof(CircuitElementBase))]
    public class CircuitElementBaseDesignTimeBehaviour : DesignTimeBehaviour<CircuitElementBase>
    {
        /// <summary>
        /// Being async void, the call returns to the caller once the editor is awaited.
        /// </summary>
        public override async void ShowEditor(CircuitElementBase element, string startText)
        {
            var container = base.Container;
            var textElement = element;
            var parameters = new PositionedRichTextEditorParameters();
            parameters.Translate = Vector2D.Empty;
            parameters.Angle = 0.0;
            parameters.Font = element.GetFont();
            // The label anchor is an offset from the element's position, the same TextDisplacement
            // an initializer sets on drop.
            parameters.TextPosition = element.Position + element.TextDisplacement;
            parameters.TextAlign = global::Belrelio.Drawing.TextAlign.Center;
            // A pivot of (0.5, 0.5) centres the text on TextPosition.
            parameters.TextPivot = new Vector2D(0.5, 0.5);
            // startText seeds the editor with initial content.
            await global::Belrelio.Drawing.RichTextEditorUtilities.EditText(container, textElement, parameters, startText);
        }
    }
}
