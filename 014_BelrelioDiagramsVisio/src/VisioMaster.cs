/*
 * Reads a master's ID and takes the first shape of its Shapes container as the master shape, or
 * null when there is none.
 */
using System.Linq;

namespace Belrelio.Diagrams.Visio {
    public class VisioMaster : VisioElement {
        public int? Id {
            get { return GetInt("ID"); }
        }

        public VisioShape MasterShape {
            get { return GetList<VisioShape>("Shapes").FirstOrDefault(); }
        }
    }
}
