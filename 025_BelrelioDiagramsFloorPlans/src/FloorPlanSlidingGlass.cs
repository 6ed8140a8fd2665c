/*
 * Draws a sliding glass door as two bypass flaps. On top of each white flap it draws two chevrons
 * pointing inward from the flap's ends, joined by a line along mid-height.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  [StoredClass("FloorPlans.SlidingGlass")]
  public class FloorPlanSlidingGlass : FloorPlanBypass {
    /// <summary>
    /// Смещение окантовки на правой створке
    /// </summary>
    protected double Displacement1 {
      get {
        return Math.Min(10, AbsoluteWidth/5);
      }
    }
    /// <summary>
    /// Размер окантовки на правой створке
    /// </summary>
    protected double Displacement2 {
      get {
        return Math.Min(10, AbsoluteWidth/5);
      }
    }
    /// <summary>
    /// The base polygon is drawn first so the lines lie on top of it. For left=0, right=50 and
    /// width 100, x1=10, x2=20, x3=40 and x4=30. A negative sign mirrors the marks to the other
    /// side of the base line.
    /// </summary>
    protected override void DrawFlap(IDrawingContext context, double left, double right, int sign) {
      base.DrawFlap(context, left, right, sign);
      double x1 = left + Displacement1;
      double x2 = x1 + Displacement2;
      double x3 = right - Displacement1;
      double x4 = x3 - Displacement2;
      double y = sign*Side;
      double h2 = y*0.5;
      DrawLine(context, GetPoint(x1, 0), GetPoint(x2, h2));
      DrawLine(context, GetPoint(x1, y), GetPoint(x2, h2));
      DrawLine(context, GetPoint(x3, 0), GetPoint(x4, h2));
      DrawLine(context, GetPoint(x3, y), GetPoint(x4, h2));
      DrawLine(context, GetPoint(x2, h2), GetPoint(x4, h2));
    }
  }
}
