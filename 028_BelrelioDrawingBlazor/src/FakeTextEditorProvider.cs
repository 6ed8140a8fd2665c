/*
 * Completes each edit request at once, returning the incoming text and format unchanged, so
 * editing through it leaves content as it was.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing.Blazor
{
    class FakeTextEditorProvider : IRichTextEditorExecutor
    {

        public Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters)
        {
            return Task.FromResult(new RichTextEditorResult() { Text = parameters.Text, TextFormat = parameters.TextFormat });


        }
    }
}
