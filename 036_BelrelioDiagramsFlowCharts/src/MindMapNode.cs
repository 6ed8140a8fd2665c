/*
 * A stored rectangle block, unchanged from RectangleBlock, kept under its own stored name.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("MindMap.Node")]
    public class MindMapNode : RectangleBlock
    {
        #region Constructor

        public MindMapNode()
        {
        }

        #endregion
    }
}
