/*
 * A picture block that also stores an ElementName string, empty by default and never null, through
 * the automated property system under ElementNamePropertyKey.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("FlowCharts.NetworkElement")]
    public class NetworkElement:CustomPictureBlock
    {
        public static readonly AutomatedPropertyKey ElementNamePropertyKey = new AutomatedPropertyKey();

        [AutomatedProperty(DefaultValue = "", IsNotNull = true)]
        public string ElementName
        {
            get { return (string)GetValue(ElementNamePropertyKey); }
            set { SetValue(ElementNamePropertyKey, value); }
        }
    }
}
