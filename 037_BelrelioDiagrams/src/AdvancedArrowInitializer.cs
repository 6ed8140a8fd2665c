/*
 * Places a new AdvancedArrow from two end points; on drop it builds a horizontal arrow 120 units
 * long centred on the point, e.g. (100,50) gives ends (40,50) and (160,50), with width 10 and cap
 * control point (20,20).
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
            InitPosition(element, point - new Vector2D(60, 0), point + new Vector2D(60, 0));
            element.Width = 10;
            element.CapControlPoint = new Vector2D(20,20); 
        }

    }
}
