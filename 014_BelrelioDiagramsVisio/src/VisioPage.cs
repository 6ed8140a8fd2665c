/*
 * Wraps a page and its page sheet: the page exposes its names, its shapes and connects (each from
 * a container child, empty when missing) and its PageSheet child, whose width and height are
 * parsed as nullable doubles.
 */
using System.Collections.Generic;

namespace Belrelio.Diagrams.Visio {
    public class VisioPage : VisioElement {
        public string Name {
            get { return GetString("Name"); }
        }

        public string NameU {
            get { return GetString("NameU"); }
        }

		public List<VisioShape> Shapes {
            get { return GetList<VisioShape>("Shapes"); }
        }

		public List<VisioConnect> Connects {
            get { return GetList<VisioConnect>("Connects"); }
        }

        public VisioPageSheet PageSheet {
            get { return Get<VisioPageSheet>("PageSheet"); }
        }
    }

    public class VisioPageSheet : VisioElement {
        public double? PageWidth {
            get { return GetDouble("PageWidth"); }
        }
        public double? PageHeight {
            get { return GetDouble("PageHeight"); }
        }
    }
}
