using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// A MockupPieChart design time behaviour.
    /// </summary>
    [DesignTimeBehaviour(typeof(MockupPieChart2))]
    public class MockupPieChart2DesignTimeBehaviour : DesignTimeBehaviour<MockupPieChart2>
    {
        public override bool GetAlwaysKeepAspectRatio(MockupPieChart2 element)
        {

            return true;
        }
    }
}
