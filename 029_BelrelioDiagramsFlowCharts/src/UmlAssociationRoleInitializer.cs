/*
 * Sets the endpoints of a newly created UML association role. InitPosition copies the given start
 * and end points after the base step. Drop places a vertical role centered on the drop point and
 * sets its displacement.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a initializer for UmlAssociationRole.
    /// </summary>
    [Initializer(typeof(UmlAssociationRole))]
    public class UmlAssociationRoleInitializer : Initializer<UmlAssociationRole>
    {
        public override void InitPosition(UmlAssociationRole element, Vector2D startPoint, Vector2D endPoint)
        {
            base.InitPosition(element, startPoint, endPoint);
            element.StartPoint = startPoint;
            element.EndPoint = endPoint;
        }

        public override void Drop(UmlAssociationRole element, Vector2D point)
        {
            base.Drop(element, point);
            // Example: a drop at (100, 200) gives a start at (100, 140) and an end at (100, 260),
            // a role 120 units long with a displacement of 40.
            element.StartPoint = point - new Vector2D(0, 60); ;
            element.EndPoint = point + new Vector2D(0, 60);
            element.Displacement = 40.0;
        }
    }
}
