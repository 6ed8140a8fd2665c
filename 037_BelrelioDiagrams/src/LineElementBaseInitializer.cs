/*
 * Gives each new LineElementBase the "Normal" style; on drop it places a horizontal 160-unit line
 * centred on the point, e.g. (100,50) gives ends (20,50) and (180,50).
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(LineElementBase))]
    public class LineElementBaseInitializer : Initializer<LineElementBase>
    {
        public override void InitProperties(LineElementBase element)
        {
            element.StyleName = "Normal";
        }

        public override void InitPosition(LineElementBase element, Vector2D startPoint, Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
        }

        public override void Drop(LineElementBase element, Vector2D point)
        {
            InitPosition(element, point - new Vector2D(80, 0), point + new Vector2D(80, 0));
        }

    }
}
