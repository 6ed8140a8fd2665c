/*
 * Registers the stock context register for DocumentType, adding nothing.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [ContextRegister(typeof(DocumentType))]
    public class DocumentTypeContextRegister : ContextRegister
    {
    }
}
