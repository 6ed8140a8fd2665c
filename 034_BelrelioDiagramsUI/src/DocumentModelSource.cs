using Belrelio;

namespace Belrelio.Diagrams.UI
{
    /// <summary>
    /// Provides document model s source logic
    /// </summary>
    public class DocumentModelSource : ModelSource<DocumentModel>
    {
        /// <summary>
        /// Creates the source of document models
        /// </summary>
        public DocumentModelSource()
        { 
        }
    }
}
