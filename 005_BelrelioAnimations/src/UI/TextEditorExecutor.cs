/*
 * Every overload of text editing here ends in TextEditor.Show, which gets only the text, the
 * result callback and the select-all flag.
 */
using Belrelio.Drawing;


namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Executes text editing
    /// </summary>
    public class TextEditorExecutor: ITextEditorExecutor
    {
        /// <summary>
        /// Edits text
        /// </summary>
        public void EditText(string text, System.Action<string> setResult, bool selectAll)
        {
            TextEditor.Show(text, setResult, selectAll);
        }

        /// <summary>
        /// Edits text
        /// </summary>
        public void EditText(string text, Vector2D location, double angle, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, bool selectAll, System.Action<string> setResult)
        {
            // Location, angle, bounds, alignments and font are ignored, and the call falls through
            // to the three-argument overload.
            EditText(text, setResult, selectAll);
        }

        /// <summary>
        /// Edits text
        /// </summary>
        public void EditText(string text, Vector2D location, double angle, Vector2D textPosition, Vector2D textPivot, TextAlign textAlign, Font font, bool selectAll, System.Action<string> setResult)
        {
            // Position, pivot, alignment and font are likewise dropped.
            EditText(text, setResult, selectAll);
        }
    }
}
