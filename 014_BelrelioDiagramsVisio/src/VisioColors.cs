/*
 * Resolves color references against the Colors children of a palette element.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.Visio {
    public class VisioColors : VisioElement {
        public List<VisioColorEntry> Colors {
            get { return ChildrenOfType<VisioColorEntry>(); }
        }

        /// <summary>
        /// Integer text is an IX index, so "3" returns entry 3's color, or Black if no entry has
        /// it; other text goes to ColorUtils as a name.
        /// </summary>
        public Color GetColor(string color){
            int ix;
            if (int.TryParse(color, out ix)){
                var v = Colors.FirstOrDefault(e => e.Ix == ix);
                if (v != null){
                    return v.Color;
                }
                return Color.Black;
            }
            return ColorUtils.GetColorFromName(color);
        }
    }
}
