/*
 * Runs rich text editing asynchronously for a container and returns the result.
 */
using Belrelio;
using System.Threading.Tasks;

namespace Belrelio.Drawing;

public interface IRichTextEditorExecutor
{
    Task<RichTextEditorResult> EditText(IContainer container, RichTextEditorParameters parameters);
}
