/*
 * Places new AdvancedArrows. InitPosition only sets the two end points. Drop builds a 120-unit
 * horizontal arrow centred on the drop point, with width 10 and cap control point (20, 20).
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
            // For example, a drop at (100, 50) gives a start of (40, 50) and an end of (160, 50).
            InitPosition(element, point - new Vector2D(60, 0), point + new Vector2D(60, 0));
			element.Width = 10;
			element.CapControlPoint = new Vector2D(20, 20);
		}
	}
}
