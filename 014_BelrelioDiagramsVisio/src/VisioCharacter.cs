/*
 * Reads character formatting: VisioCharacter recasts its first Row child as a VisioCharacterRow,
 * whose Color, Size and ComplexScriptFont are looked up by name, with Size parsed as a double.
 */
using System.Linq;

namespace Belrelio.Diagrams.Visio {
    public class VisioCharacter : VisioElement {
        public VisioCharacterRow MainRow {
            get { return ChildrenOfType<VisioRow>().Select(r => r.CastTo<VisioCharacterRow>()).FirstOrDefault(); }
        }
    }

    public class VisioCharacterRow : VisioElement {
        public string Color {
            get { return GetString("Color"); }
        }

        public double? Size {
            get { return GetDouble("Size"); }
        }

        public string ComplexScriptFont {
            get { return GetString("ComplexScriptFont"); }
        }
    }
}
