/*
 * Opens a text editor placed by a translation and an angle, either within bounds or at a position
 * and pivot, and hands the edited text back through setResult.
 */
using System;

namespace Belrelio.Drawing;

public interface ITextEditorExecutor
{    
    void EditText(string text, Vector2D translate, double angle, Rectangle2D bounds
        , VAlign vAlign, TextAlign textAlign, Font font, bool selectAll, Action<string> setResult);

    void EditText(string text, Vector2D translate, double angle, Vector2D textPosition, Vector2D textPivot
        , TextAlign textAlign, Font font, bool selectAll, Action<string> setResult);
}
