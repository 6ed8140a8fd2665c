/*
 * Base for ground symbols. It registers one in port at the top middle of the footprint.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    public abstract class Ground : CircuitElementBase
    {
        #region Public interface

        #endregion

        #region Constructor

        protected Ground()
        {
        }

        #endregion

        protected const string inPortName = "in";

        protected override void RegisterPorts()
        {
            base.RegisterPorts();
            // The point (0, -4) is where the stems of the shown ground symbols start. The port
            // faces 270 degrees relative to Rotation.
            RegisterPort(inPortName, new Vector2D(0, -4), 270);
        }
    }
}
