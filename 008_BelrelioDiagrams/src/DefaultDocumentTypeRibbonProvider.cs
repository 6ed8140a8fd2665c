using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides default context tools for <see cref="DocumentType"/>.
    /// </summary>
    [ContextToolsProvider(typeof(DocumentType))]
    public class DefaultDocumentTypeRibbonProvider : ContextToolsProvider<DocumentType>
    {
    }
}
