/*
 * Row element wrapper exposing its IX index and T attribute.
 */
namespace Belrelio.Diagrams.Visio {
    public class VisioRow : VisioElement {
        public int? Ix {
            get { return GetInt("IX"); }
        }

        public string T {
            get { return GetString("T"); }
        }
    }
}
