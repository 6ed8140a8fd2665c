using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
  /// <summary>
  /// The <see cref="Initializer{T}"/> for the <see cref="UmlAssociationRole"/>.
  /// </summary>
  [Initializer(typeof(UmlAssociationRole))]
  public class UmlAssociationRoleInitializer : Initializer<UmlAssociationRole>
  {
    /// <summary>
    /// Initializes the position of the specified element by its start and end point.
    /// </summary>
    /// <param name="element">Initialized element.</param>
    /// <param name="startPoint">Initialized start point.</param>
    /// <param name="endPoint">Initialized end point.</param>
    public override void InitPosition(UmlAssociationRole element, Vector2D startPoint, Vector2D endPoint)
    {
      base.InitPosition(element, startPoint, endPoint);
      element.StartPoint = startPoint;
      element.EndPoint = endPoint;
    }

    /// <summary>
    /// Initializes the value of the specified element by the point on the diagram surface.
    /// </summary>
    /// <param name="element">Initializing element.</param>
    /// <param name="point">Place of the diagram surface.</param>
    public override void Drop(UmlAssociationRole element, Vector2D point)
    {
      base.Drop(element, point);
      // A dropped role runs vertically 120 units through the drop point, e.g. a drop at (100,100)
      // gives ends (100,40) and (100,160).
      element.StartPoint = point - new Vector2D(0, 60);
      element.EndPoint = point + new Vector2D(0, 60);

      // Set after the ends so the role is bowed 40 units instead of drawn straight.
      element.Displacement = 40;
    }
  }
}
