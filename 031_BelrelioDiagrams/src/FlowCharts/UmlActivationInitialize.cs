/*
 * Sets a UML activation's geometry when it is placed by dragging between two points or dropped at
 * a single point, always after the base initializer has run.
 */
using InitializerAttribute=Belrelio.Drawing.InitializerAttribute;
using Vector2D=Belrelio.Vector2D;

namespace Belrelio.Diagrams.FlowCharts
{
    [InitializerAttribute(typeof(UmlActivation))]
    public class UmlActivationInitialize:Belrelio.Drawing.Initializer<UmlActivation>
    {
        public override void InitPosition(UmlActivation element, Vector2D startPoint, Vector2D endPoint)
        {
           base.InitPosition(element, startPoint, endPoint);
           element.Center=(startPoint+endPoint)/2;
           // For example, start (0,0) and end (0,40) give center (0,20) and height 40.
           element.Height=(startPoint-endPoint).Length;
        }
        public override void Drop(UmlActivation element, Vector2D point)
        {
           base.Drop(element, point);
           element.Center=point;
           // This scales whatever height base.Drop left, so 32 becomes 80.
           element.Height*=2.5;
           element.Width=20;
        }
    }
}
