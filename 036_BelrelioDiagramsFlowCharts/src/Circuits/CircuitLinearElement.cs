/*
 * Base for two-terminal symbols laid out along the element's x axis. It registers an in port at
 * the left end and an out port at the right end of the footprint.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class CircuitLinearElement : CircuitElementBase
    {
        #region Protected properties

        protected const string inPortName = "in";
        protected const string outPortName = "out";
        protected const string out2PortName = "out2";

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The ports sit at half the footprint width, for example ±5 for a width of 10. They
            // face 180 and 0 degrees relative to the element Rotation.
            RegisterPort(inPortName, new Vector2D(-ElementSize.X / 2, 0), 180);            
            RegisterPort(outPortName, new Vector2D(ElementSize.X / 2, 0), 0);
        }


        #endregion

        #region Constructor

        protected CircuitLinearElement()
        {

        }
        #endregion
    }
}
