using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(Arrow))]
    public class ArrowInitializer: Initializer<Arrow>
    {
        /// <summary>
        /// Defaults for a newly created arrow; Drop replaces them with a smaller head.
        /// </summary>
        public override void InitProperties(Arrow element)
        {
            element.StyleName = "Normal";
            element.P1 = 20;
            element.P2 = 20;
            element.P3 = 40;
        }

        public override void InitPosition(Arrow element, Vector2D startPoint, Vector2D endPoint)
        {
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
        }

        /// <summary>
        /// Dropped arrows use halved sizes and span 120 units centred on the drop point.
        /// </summary>
        public override void Drop(Arrow element, Vector2D point)
        {
            element.P1 = 10;
            element.P2 = 10;
            element.P3 = 20;
            this.InitPosition(element, point - new Vector2D(60, 0), point + new Vector2D(60, 0));
        }
    }
}
