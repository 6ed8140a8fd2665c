/*
 * A stored diode that draws exactly as DiodeBase: a lead, a triangle and a bar, with no overrides.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [StoredClass("Circuits.Diode")]
    public class Diode : DiodeBase
    {
        #region Public interface

        #endregion

        #region Constructor

        public Diode()
        {

        }

        #endregion

    }
}
