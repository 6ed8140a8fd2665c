/*
 * Reads paragraph formatting: the first Row child, recast as a VisioParagraphRow, gives HorzAlign
 * as a nullable integer; MainRow is null when there is no row.
 */
using System.Linq;

namespace Belrelio.Diagrams.Visio {
    public class VisioParagraph : VisioElement {
        public VisioParagraphRow MainRow {
            get { return ChildrenOfType<VisioRow>().Select(r => r.CastTo<VisioParagraphRow>()).FirstOrDefault(); }
        }
    }

    public class VisioParagraphRow : VisioElement {
        public int? HorzAlign {
            get { return GetInt("HorzAlign"); }
        }
    }
}
