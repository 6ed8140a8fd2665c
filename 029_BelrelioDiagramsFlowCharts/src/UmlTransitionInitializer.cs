using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Initializer for UmlTransition.
    /// </summary>
    [Drawing.Initializer(typeof(UmlTransition))]
    public class UmlTransitionInitializer : Initializer<UmlTransition>
    {
        /// <summary>
        /// Initializes the position.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        public override void InitPosition(UmlTransition element, Vector2D startPoint, Vector2D endPoint)
        {
            base.InitPosition(element, startPoint, endPoint);
            // A drawn transition runs exactly from the drag start to the drag end.
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
        }

        /// <summary>
        /// Drops the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="point">The point.</param>
        public override void Drop(UmlTransition element, Vector2D point)
        {
            base.Drop(element, point);
            // A dropped transition is a 120-unit vertical line centered on the drop point.
            element.StartPoint = point - new Vector2D(0, 60);
            element.EndPoint = point + new Vector2D(0, 60);
        }
    }
}
