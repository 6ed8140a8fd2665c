/*
 * Places a new AdvancedArrow from two points. A drop builds a horizontal arrow 120 units long,
 * centred on the drop point, with width 10 and cap control point (20, 20).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(AdvancedArrow))]
    public class AdvancedArrowInitializer : Initializer<AdvancedArrow>
    {
        public override void InitPosition(AdvancedArrow element, Vector2D startPoint, Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
        }

        public override void Drop(AdvancedArrow element, Vector2D point)
        {
            // Example: a drop at (100, 50) gives start (40, 50) and end (160, 50).
            this.InitPosition(element, point - new Vector2D(60, 0), point + new Vector2D(60, 0));
            element.Width = 10;
            element.CapControlPoint = new Vector2D(20, 20);
        }
    }
}
