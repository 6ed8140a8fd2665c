/*
 * Sets up new line elements: the style name starts as "Normal", and placing an element sets both
 * endpoints directly.
 */
using Belrelio;
using Belrelio.Drawing;
namespace Belrelio.Diagrams
{
    [Initializer( typeof(LineElementBase) )]
    public class LineElementBaseInitializer : Initializer<LineElementBase>
    {
        public override void InitProperties(LineElementBase element)
        {
            element.StyleName = "Normal";
        }

        public override void InitPosition(
            LineElementBase element,
            Vector2D startPoint,
            Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
        }

        public override void Drop(
            LineElementBase element,
            Vector2D point)
        {
            InitPosition(
                element,
                point - new Vector2D(80.0, 0.0),
                point + new Vector2D(80.0, 0.0));
        }
    }
}
