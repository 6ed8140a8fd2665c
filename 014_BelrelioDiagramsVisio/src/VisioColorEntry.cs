/*
 * One palette entry: its IX index, its RGB string, and that string turned into a Color by
 * ColorUtils.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio {
    public class VisioColorEntry : VisioElement {
        public int? Ix {
            get { return GetInt("IX"); }
        }

        public string Rgb {
            get { return GetString("RGB"); }
        }

        public Color Color {
            get { return ColorUtils.GetColorFromName(Rgb); }
        }
    }
}
