/*
 * Registers the shared text in-place editor for ArrowBase elements; the generic form lets subtypes
 * reuse it.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class ArrowBaseEditorProvider<T>
        : TextInplaceEditorProviderBase<T>
        where T : ArrowBase
    {
    }

    [InplaceEditorProvider(typeof(ArrowBase))]
    public class ArrowBaseEditorProvider : ArrowBaseEditorProvider<ArrowBase>
    {
    }
}
