/*
 * Runs an asynchronous rich text edit that returns a RichTextEditorResult.
 */
using System.Threading.Tasks;

namespace Belrelio.Drawing
{
    public interface IRichTextEditorExecutor
    {
        Task<RichTextEditorResult> EditText(Belrelio.IContainer container, RichTextEditorParameters parameters);
    }
}
