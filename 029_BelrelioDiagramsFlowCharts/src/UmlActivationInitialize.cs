using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Initializer for UmlActivation.
    /// </summary>
    [Drawing.Initializer(typeof(UmlActivation))]
    public class UmlActivationInitialize : Initializer<UmlActivation>
    {
        /// <summary>
        /// Initializes the position.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="startPoint">The start point.</param>
        /// <param name="endPoint">The end point.</param>
        public override void InitPosition(UmlActivation element, Vector2D startPoint, Vector2D endPoint)
        {
            base.InitPosition(element, startPoint, endPoint);
            // Drawing an activation sets it along the drag, centered between the two points, with
            // the drag length as height.
            element.Center = (startPoint + endPoint) / 2;
            element.Height = (startPoint - endPoint).Length;
        }

        /// <summary>
        /// Drops the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="point">The point.</param>
        public override void Drop(UmlActivation element, Vector2D point)
        {
            base.Drop(element, point);
            element.Center = point;
            // The default height is stretched 2.5 times and the width fixed at 20.
            element.Height *= 2.5;
            element.Width = 20;
        }
    }
}
