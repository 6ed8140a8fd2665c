/*
 * GetAlwaysKeepAspectRatio returns true for every element, so each resize of a pie chart mockup
 * keeps its aspect ratio.
 */
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [DesignTimeBehaviour(typeof(Belrelio.Diagrams.FlowCharts.MockupPieChart2))]
    public class MockupPieChart2DesignTimeBehaviour : DesignTimeBehaviour<Belrelio.Diagrams.FlowCharts.MockupPieChart2>
    {
        public override bool GetAlwaysKeepAspectRatio(Belrelio.Diagrams.FlowCharts.MockupPieChart2 element)
        {
            return true;
        }
    }
}
