/*
 * Reads the compression and type attributes of a ForeignData element.
 */
namespace Belrelio.Diagrams.Visio {
    public class VisioForeignData : VisioElement {
        public double CompressionLevel {
            get {
                // A missing or unparseable level defaults to 1.
                var val = GetDouble("CompressionLevel");
                if (val == null)
                    return 1;
                return (double) val;
            }
        }

        public string CompressionType {
            get { return GetString("CompressionType"); }
        }

        public string ForeignType {
            get { return GetString("ForeignType"); }
        }
    }
}
