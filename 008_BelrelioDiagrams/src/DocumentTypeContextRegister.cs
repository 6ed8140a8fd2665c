using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Registers for <see cref="DocumentType"/>.
    /// </summary>
    [ContextRegister(typeof(DocumentType))]
    public class DocumentTypeContextRegister : ContextRegister
    {
    }
}
