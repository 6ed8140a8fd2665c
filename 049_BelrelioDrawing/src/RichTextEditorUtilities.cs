/*
 * Runs a rich text editing session for an element through the container's IRichTextEditorExecutor.
 * It fills the parameters from the element and writes the result back unless the session was
 * cancelled. Parameter subclasses place the editor either at a position and pivot or inside bounds
 * with a vertical alignment.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    public abstract class RichTextEditorParameters
    {
        public string Text { get; set; }
        public TextFormat TextFormat { get; set; }
        public Vector2D Translate { get; set; }
        public double Angle { get; set; }
        public TextAlign TextAlign { get; set; }
        public Font Font { get; set; }
        public bool SelectAll { get; set; }

        protected RichTextEditorParameters() { }
    }

    public class PositionedRichTextEditorParameters : RichTextEditorParameters
    {
        public Vector2D TextPosition { get; set; }
        public Vector2D TextPivot { get; set; }
    }

    public class BoundedRichTextEditorParameters : RichTextEditorParameters
    {
        public Rectangle2D Bounds { get; set; }
        public VAlign VerticalAlignment { get; set; }
    }

    public class RichTextEditorResult
    {
        public string Text { get; set; }
        public TextFormat TextFormat { get; set; }
        public bool Canceled { get; set; }
    }

    public static class RichTextEditorUtilities
    {
        /// <summary>
        /// Mutates the parameters passed in. Text, TextFormat and SelectAll are overwritten, while
        /// the caller sets placement fields such as Translate, Angle and Font.
        /// </summary>
        public static async Task EditText(this IContainer container, IEditableTextWithFormat element, RichTextEditorParameters parameters, string startText)
        {
            parameters.Text = element.Text;
            parameters.SelectAll = true;
            parameters.TextFormat = element.TextFormat;

            // Non-blank startText replaces the element's text and turns off select-all. Null,
            // empty or whitespace text keeps the element's text fully selected.
            if (!string.IsNullOrWhiteSpace(startText))
            {
                parameters.Text = startText;
                parameters.SelectAll = false;
            }

            RichTextEditorResult result = await container.Resolve<IRichTextEditorExecutor>().EditText(container, parameters);

            // A cancelled session leaves the element untouched and opens no transaction.
            if (!result.Canceled)
            {
                ChangeTracker tracker = container.Resolve<ChangeTracker>();
                // Text and format are written inside a single transaction.
                tracker.BeginTransaction();

                element.Text = result.Text;
                element.TextFormat = result.TextFormat;

                tracker.CommitTransaction();
            }
        }
    }
}
