/*
 * Builds a UML class as a composite block: one header, followed by a given number of sections.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Uml.Class")]
    public class UmlClass : RectangleCompositeBlock
    {
        public static UmlClass BuildClass(Vector2D size, string foreStyleName, string backStyleName, int sectionCount)
        {
            var umlClass = new UmlClass {Size = size};
            // The header height is size.Y/(3·sectionCount + 1); for height 140 and two sections,
            // that is 20. The sections each get Portion 3.
            umlClass.Elements.Add(new UmlClassHeader {Size = size.Y/(3*sectionCount + 1), StyleName = foreStyleName});
            for (int i = 0; i < sectionCount; i++)
            {
                umlClass.Elements.Add(new UmlClassPart {Portion = 3, StyleName = backStyleName});
            }
            // Layout runs only after all sections are added.
            umlClass.OnLayout();
            return umlClass;
        }
    }
}
