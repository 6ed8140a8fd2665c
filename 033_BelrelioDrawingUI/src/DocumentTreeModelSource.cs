/*
 * Model source declaration for DocumentTreeModel, with no members of its own.
 */
using Belrelio.Framework;
using Belrelio.Drawing;

namespace Belrelio.Drawing.UI
{
    public class DocumentTreeModelSource : ModelSource<DocumentTreeModel>
    {
    }
}
