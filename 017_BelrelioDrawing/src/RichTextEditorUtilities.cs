using Belrelio.Serialization;
using System;
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Utilities for using rich text editor.
    /// </summary>
    public static class RichTextEditorUtilities
    {
        /// <summary>
        /// Edit text.
        /// </summary>
        /// <param name="container">Container.</param>
        /// <param name="element">Element that will be edited.</param>
        /// <param name="parameters">Text editor parameters.</param>
        /// <param name="startText">Text to fill editor.</param>
        /// <returns>Result task.</returns>
        public static async Task EditText(IContainer container, IEditableTextWithFormat element,
            RichTextEditorParameters parameters, string startText)
        {
            // The element's current text and format are the defaults, and all of the text is
            // selected so that typing replaces it.
            parameters.Text = element.Text;
            parameters.SelectAll = true;
            parameters.TextFormat = element.TextFormat;

            // Text that is non-empty and not only whitespace, for example the key that opened the
            // editor, replaces the current text and is left unselected so that typing continues
            // after it.
            if (!String.IsNullOrWhiteSpace(startText))
            {
                parameters.Text = startText;
                parameters.SelectAll = false;
            }

            var richTextEditor = container.Resolve<IRichTextEditorExecutor>();
            RichTextEditorResult result = await richTextEditor.EditText(container, parameters);
            // A canceled edit leaves the element untouched and records no change.
            if (!result.Canceled)
            {
                var changeTracker = container.Resolve<ChangeTracker>();
                // Text and format are set inside a single transaction, so one undo restores both.
                changeTracker.BeginTransaction();
                element.Text = result.Text;
                element.TextFormat = result.TextFormat;
                changeTracker.CommitTransaction();
            }
        }
    }
}
