/*
 * Builds a class box as a rectangular composite block with one fixed-height header followed by
 * sectionCount scalable sections, the header in one style and the sections in another.
 */
using Belrelio.Serialization;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Class.
    /// </summary>
    [StoredClass("Uml.Class")]
    public class UmlClass : RectangleCompositeBlock
    {
        public static UmlClass? BuildClass(Vector2D size, string foreStyleName, string backStyleName, int sectionCount)
        {
            UmlClass? result = new UmlClass(){Size = size};
            // Header height is size.Y/(3n+1) for n sections; e.g. a height of 130 with 3 sections
            // gives 13.
            result.Elements.Add(new UmlClassHeader()
            {
                Size = size.Y/(3*sectionCount + 1), 
                StyleName = foreStyleName
            });
            // Each section gets portion 3; with a sectionCount of 0 only the header is added.
            for (int i = 0; i < sectionCount; i++)
                result.Elements.Add(new UmlClassPart()
                {
                    Portion = 3, 
                    StyleName = backStyleName
                });
            // Layout runs once, after every part has been added.
            result.OnLayout();
            return result;
        }
    }
}
