/*
 * Builds a constraint shape as a rectangular composite of two constraint parts with one shared
 * style, given portions 1 and 2.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Uml.Constraint
    /// </summary>
    [StoredClass("Uml.Constraint")]
    public class UmlConstraint : RectangleCompositeBlock
    {
        public static UmlConstraint? BuildConstraint(Vector2D size, string styleName)
        {
            UmlConstraint? result = new UmlConstraint(){Size = size};
            result.Elements.Add(new UmlConstraintPart()
            {
                Portion = 1,
                StyleName = styleName
            });
            result.Elements.Add(new UmlConstraintPart()
            {
                Portion = 2,
                StyleName = styleName
            });
            // Layout runs once, after both parts are in the list.
            result.OnLayout();
            return result;
        }
    }
}
