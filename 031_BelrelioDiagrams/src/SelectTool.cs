/*
 * Plain selection tool that adds nothing to the shared behaviour of SelectToolBase.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class SelectTool : SelectToolBase
    {
        public SelectTool(IContainer container) : base(container)
        {
        }
    }
}
