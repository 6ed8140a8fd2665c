/*
 * Builds a UML constraint as a rectangular composite block holding two constraint parts.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Ограничение, связывающее несколько сообщений
    /// </summary>
    [StoredClass("Uml.Constraint")]
    public class UmlConstraint : RectangleCompositeBlock 
    {

        /// <summary>
        /// Creates the block at the given size, adds two parts with Portion 1 and Portion 2 and the
        /// same style name, and lays them out.
        /// </summary>
        public static UmlConstraint BuildConstraint(Vector2D size, string styleName)
        {
            UmlConstraint result = new UmlConstraint() { Size = size };
            result.Elements.Add(new UmlConstraintPart() {Portion = 1, StyleName = styleName});
            result.Elements.Add(new UmlConstraintPart() { Portion = 2, StyleName = styleName });
            // Layout runs only after both parts are in Elements.
            result.OnLayout();
            return result;
        }
        #region конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public UmlConstraint()
        {
        }
        #endregion
    }
}
