/*
 * Exposes a Cell's attributes as strings, each read through GetString, so a value can come from a
 * property, a nested Cell's V, or a same-named child.
 */
using System.Diagnostics;

namespace Belrelio.Diagrams.Visio {
    [DebuggerDisplay("{N} = {V}")]
    public class VisioCell : VisioElement {
        public string N {
            get { return GetString("N"); }
        }

        public string E {
            get { return GetString("E"); }
        }

        public string F {
            get { return GetString("F"); }
        }

        public string U {
            get { return GetString("U"); }
        }

        public string V {
            get { return GetString("V"); }
        }
    }
}
