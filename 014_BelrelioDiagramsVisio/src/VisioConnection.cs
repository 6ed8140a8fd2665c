/*
 * Reads a shape's connection points: each Row child of a Connection element becomes a
 * VisioConnectionPort whose index, position, direction and type are parsed from its cells.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.Visio {
    public class VisioConnection : VisioElement {
        public List<VisioConnectionPort> Ports {
            get {
                // Rows are cast twice, first to VisioRow by ChildrenOfType and then to
                // VisioConnectionPort, so each read builds new objects in child order.
                return ChildrenOfType<VisioRow>().Select(row => row.CastTo<VisioConnectionPort>()).ToList();
            }
        }
    }

    public class VisioConnectionPort : VisioElement {
        public int? Ix {
            get { return GetInt("IX"); }
        }

        public double? X {
            get { return GetDouble("X"); }
        }

        public double? Y {
            get { return GetDouble("Y"); }
        }

        public double? DirX {
            get { return GetDouble("DirX"); }
        }

        public double? DirY {
            get { return GetDouble("DirY"); }
        }

        public int? Type {
            get { return GetInt("Type"); }
        }
    }
}
