/*
 * Draws a revolving door: a circle whose radius is half the inner width, with four wings set 90
 * degrees apart. The wing angle is Rotation, converted from degrees to radians, plus Angle. A
 * control point on the circle edge reads and writes Angle.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Framework;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  [StoredClass("FloorPlans.Revolving")]
  public class FloorPlanRevolving : FloorPlanHitch {
    public static readonly AutomatedPropertyKey AnglePropertyKey = new AutomatedPropertyKey();

    /// <summary>
    /// Угол, определяющий начальное положение двери
    /// </summary>
    [AutomatedProperty(DefaultValue = Math.PI/4, IsNotNull = true), UpdatesVisuals]
    public double Angle {
      get {return (double) GetValue(AnglePropertyKey);}
      set {SetValue(AnglePropertyKey, value);}
    }
    /// <summary>
    /// Размер двери
    /// </summary>
    protected virtual double DoorSide {
      get {
        // For width 90, this gives min(20, 15) = 15.
        return Math.Min(20, AbsoluteWidth/6);
      }
    }
    /// <summary>
    /// Контрольная точка, управляющая углом и положением двери
    /// </summary>
    public Vector2D DoorControlPoint {
      get {
        double r = (AbsoluteWidth - 2*Border)/2;
        // This lies on the circle at the first wing's angle, so dragging it turns all the wings.
        return Center + Vector2D.FromPolar(r, GeometryUtilities.ConvertToRadians(Rotation) + Angle);
      }
      set {
        Vector2D v = value - Center;
        // A point at the center has no defined angle, so Angle is left unchanged.
        if (v.Length > 1e-9)
          Angle = v.Angle - GeometryUtilities.ConvertToRadians(Rotation);
      }
    }
    private void DrawRay(IDrawingContext context, double angle) {
      double r = (AbsoluteWidth - 2*Border)/2;
      double s = DoorSide;
      Vector2D center = Center;
      Vector2D p1 = center + Vector2D.FromPolar(r, angle);
      // p2 and p3 lie s/2 to either side of the rim point p1. p4 and p5 are pulled back toward the
      // center until they sit s/2 from it, so each wing is a strip of width s with a point at the
      // center.
      Vector2D p2 = p1 + Vector2D.FromPolar(s/2, angle + Math.PI/2);
      Vector2D p3 = p1 + Vector2D.FromPolar(s/2, angle - Math.PI/2);
      Vector2D p4 = p2 - Vector2D.FromPolar(r - s/2, angle);
      Vector2D p5 = p3 - Vector2D.FromPolar(r - s/2, angle);
      DrawWhitePolygon(context, new Vector2D[]{center, p4, p2, p3, p5}, null);
    }
    protected override void DrawContent(IDrawingContext context) {
      DrawOpeningBackground(context);
      double r = (AbsoluteWidth - 2*Border)/2;
      DrawCircleByCenter(context, Center, r, FillPattern.Transparent);
      for(int i = 0; i < 4; i++) {
        DrawRay(context, GeometryUtilities.ConvertToRadians(Rotation) + Angle + Math.PI/2*i);
      }
    }
  }
}
