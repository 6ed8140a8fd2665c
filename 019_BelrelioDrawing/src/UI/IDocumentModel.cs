/*
 * Contract for an edited document, covering its source file, name, identifier, separate document
 * and state modification flags, and a cleanup hook.
 */
using System;

namespace Belrelio.Drawing.UI
{
    public interface IDocumentModel<TDocument>
    {
        IFile FileSource { get; set; }

        string DocumentName { get; set; }

        bool IsDocumentModified { get; set; }

        bool IsStateModified { get; set; }

        string Guid { get; set; }

        TDocument Document { get; }

        void CleanUp();
    }
}
