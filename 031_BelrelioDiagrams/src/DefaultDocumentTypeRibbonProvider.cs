/*
 * Registers the stock context tools provider for DocumentType, adding no members.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [ContextToolsProvider(typeof(DocumentType))]
    public class DefaultDocumentTypeRibbonProvider : ContextToolsProvider<DocumentType>
    {
    }
}
