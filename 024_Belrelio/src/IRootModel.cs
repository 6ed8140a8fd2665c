/*
 * A root model reports whether any of its documents are modified.
 */
namespace Belrelio
{
    public interface IRootModel
    {
        bool HasModifiedDocuments();
    }
}
