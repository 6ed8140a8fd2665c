/*
 * A LinePort that also carries a wall thickness. Its three constructors match the base port's
 * overloads and add a thickness delegate to each.
 */
using System;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans {
  /// <summary>
  /// Порт, учитывающий толщину визуализации стены
  /// </summary>
  public class FloorPlanWallPort : LinePort {
    /// <summary>
    /// The delegate is called on each read, so Thickness always reflects the owner's current value
    /// rather than the value at construction.
    /// </summary>
    private readonly Func<double> getThickness;
    public FloorPlanWallPort(IConnectable owner, string id
                        , Func<Vector2D> getStartPoint
                        , Func<Vector2D> getEndPoint
                        , Func<Vector2D, double> getAngle, Func<double> getThickness)
      : base(owner, id, getStartPoint, getEndPoint, getAngle) {
      this.getThickness = getThickness;
    }
    public FloorPlanWallPort(IConnectable owner, string id
                        , Func<Vector2D> getStartPoint
                        , Func<Vector2D> getEndPoint
                        , bool isRightTriple, Func<double> getThickness)
      : base(owner, id, getStartPoint, getEndPoint, isRightTriple) {
      this.getThickness = getThickness;
    }
    public FloorPlanWallPort(IConnectable owner, string id
                        , Func<Vector2D> getStartPoint
                        , Func<Vector2D> getEndPoint, Func<double> getThickness)
      : base(owner, id, getStartPoint, getEndPoint) {
      this.getThickness = getThickness;
    }

    /// <summary>
    /// Each read calls the delegate given to the constructor. The value is never cached.
    /// </summary>
    public double Thickness {
      get {
        return getThickness();
      }
    }
  }
}
