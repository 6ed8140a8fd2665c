/*
 * Persistable snapshot of the designer's open documents: a list of per-document records (name,
 * file path, modified flag, guid and token) plus a current model index, each class tagged with a
 * StoredClass key and each property with StoredProperty.
 */
using System.Collections.Generic;
using Belrelio.Serialization;

namespace Belrelio.Drawing.UI
{
    [StoredClass("Diagrams.DesignerModelState")]
    public class DesignerModelState
    {
        /// <summary>
        /// Created with the instance and exposed without a setter, so the list is filled in place
        /// rather than replaced.
        /// </summary>
        private List<DocumentModelState> documents = new List<DocumentModelState>();

        [StoredProperty]
        public List<DocumentModelState> Documents
        {
            get
            {
                return this.documents;
            }
        }

        [StoredProperty]
        public int CurrentModelIndex
        {
            get;
            set;
        }
    }

    [StoredClass("Diagrams.DocumentModelState")]
    public class DocumentModelState
    {
        [StoredProperty]
        public string Name { get; set; }

        [StoredProperty]
        public string FilePath { get; set; }

        [StoredProperty]
        public bool IsModified { get; set; }

        [StoredProperty]
        public string Guid { get; set; }

        [StoredProperty]
        public string Token { get; set; }
    }
}
