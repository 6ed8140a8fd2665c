/*
 * A stored rectangle block, unchanged from RectangleBlock, kept under its own stored name.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("OrgChart.Node")]
    public class OrgChartNode : RectangleBlock
    {
        #region Constructor

        public OrgChartNode()
        {
        }

        #endregion
    }
}
