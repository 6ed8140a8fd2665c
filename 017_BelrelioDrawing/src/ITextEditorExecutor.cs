using System;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Opens an inline text editor. The edited text is delivered through setResult rather than
    /// returned.
    /// </summary>
    public interface ITextEditorExecutor
    {
        /// <summary>
        /// Edit text in box
        /// </summary>
        /// <param name="text">Initial text value</param>
        /// <param name="translate">Translate vector</param>
        /// <param name="angle">Rotate angle</param>
        /// <param name="bounds">Editor bounds</param>
        /// <param name="vAlign">Vertical align</param>
        /// <param name="textAlign">Horizontal align</param>
        /// <param name="font">Text font</param>
        /// <param name="selectAll">Whether to select all text initially</param>
        /// <param name="setResult">Method that accepts resulted text string</param>
        void EditText(string text, Vector2D translate, double angle, Rectangle2D bounds, VAlign vAlign, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult);

        /// <summary>
        /// Edit text at specified position
        /// </summary>
        /// <param name="text">Initial text value</param>
        /// <param name="translate">Translate vector</param>
        /// <param name="angle">Rotate angle</param>
        /// <param name="textPosition">Editor bounds position</param>
        /// <param name="textPivot">Point at which editor is rotated</param>
        /// <param name="textAlign">Horizontal align</param>
        /// <param name="font">Text font</param>
        /// <param name="selectAll">Whether to select all text initially</param>
        /// <param name="setResult">Method that accepts resulted text string</param>
        void EditText(string text, Vector2D translate, double angle, Vector2D textPosition, Vector2D textPivot, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult);
    }
}
