/*
 * A rectangle block stored under its own org chart key, with no members of its own.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("OrgChart.Node")]
    public class OrgChartNode:RectangleBlock
    {
    }
}
