/*
 * Describes one connection record: the From and To cell names as strings, and the part and sheet
 * numbers as integers that are null when absent or unparseable.
 */
namespace Belrelio.Diagrams.Visio {
    public class VisioConnect : VisioElement {
        public string FromCell {
            get { return GetString("FromCell"); }
        }

        public int? FromPart {
            get { return GetInt("FromPart"); }
        }

        public int? FromSheet {
            get { return GetInt("FromSheet"); }
        }

        public string ToCell {
            get { return GetString("ToCell"); }
        }

        public int? ToPart {
            get { return GetInt("ToPart"); }
        }

        public int? ToSheet {
            get { return GetInt("ToSheet"); }
        }
    }
}
