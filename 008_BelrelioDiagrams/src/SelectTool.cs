using Belrelio.Drawing;
using Belrelio.Drawing.Design;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Tool used to manipulate with element on design surface.
    /// </summary>
    public class SelectTool : SelectToolBase
    {
        /// <summary>
        /// All selection and move behaviour comes from SelectToolBase.
        /// </summary>
        public SelectTool(IContainer container) :
            base(container)
        {
        }
    }
}
