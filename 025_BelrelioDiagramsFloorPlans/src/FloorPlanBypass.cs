using Belrelio.Diagrams.Properties;
using Belrelio.Drawing;
using Belrelio.Framework;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  [StoredClass("FloorPlans.Bypass")]
  public class FloorPlanBypass : FloorPlanHitch {
    public static readonly AutomatedPropertyKey ClearancePropertyKey = new AutomatedPropertyKey(0.5);

    /// <summary>
    /// Дополнительный зазор между створками
    /// </summary>
    [UpdatesVisuals]
    [AutomatedProperty]
    public double Clearance {
      get {return (double) GetValue(ClearancePropertyKey);}
      set {SetValue(ClearancePropertyKey, value);}
    }
    /// <summary>
    /// Относительный дополнительный зазор ∈ [0,1]
    /// </summary>
    public double RelativeClearance {
      get {
        // The stored Clearance may lie outside 0..1; reads clamp it rather than trusting the
        // stored value.
        return MathUtilities.Clamp(Clearance, 0, 1);
      }
      set {
        Clearance = MathUtilities.Clamp(value, 0, 1);
      }
    }
    /// <summary>
    /// Сторона квадрата, лежащего в основе створки
    /// </summary>
    protected virtual double Side {
      get {
        // Clamp arguments are (6, Height/4, Height/3); the result depends on the order Clamp takes
        // them in.
        return MathUtilities.Clamp(6, Height/4, Height/3);
      }
    }
    /// <summary>
    /// Длины каждой из двох створок
    /// </summary>
    protected double FlapLength {
      get {
        // Each leaf covers 55% of the clear opening, so the two overlap by 10% when fully closed.
        return (AbsoluteWidth - 2*Border)*0.55;
      }
    }
    /// <summary>
    /// длина отрезка створок, лежащего на одной линии 
    /// за зветом дополнительного зазора
    /// </summary>
    protected double BypassLength {
      get {
        // Slide of the moving leaf: 0 leaves it stacked on the fixed one, 1 pushes it to the far
        // jamb, e.g. opening 100 gives leaf 55 and max slide 45.
        return RelativeClearance*(AbsoluteWidth - 2*Border - FlapLength);
      }
    }
    /// <summary>
    /// Контрольная точка, которой можно управлять, меняя Clearance
    /// </summary>
    public Vector2D BypassControlPoint {
      get {
        return GetPoint(-AbsoluteWidth/2 + Border + BypassLength + FlapLength, -Side*0.5);
      }
      set {
        // Free travel of the moving leaf; near zero there is no range to map the point onto, so
        // the change is ignored.
        double k = AbsoluteWidth - 2*Border - FlapLength;
        if (k < 1e-9) return;
        Vector2D center = Center;
        Vector2D xDir = GetPoint(1, 0) - center;
        Vector2D v = value - center;
        // Projection of the dragged point onto the shape's local x axis, which takes rotation into
        // account.
        double s = v*xDir;
        // Converts the right end of the leaf back to the slide from the left jamb, undoing the
        // getter's formula.
        double LStart = s - FlapLength + AbsoluteWidth/2 - Border;
        RelativeClearance = LStart/k;
      }
    }
    /// <summary>
    /// Рисуем одну створку
    /// </summary>
    protected virtual void DrawFlap(IDrawingContext context, double left, double right, int sign) {
      DrawWhitePolygon(context, new Vector2D[]{
            GetPoint(left, 0),
            GetPoint(right, 0),
            GetPoint(right, sign*Side),
            GetPoint(left, sign*Side)
          }, null);
    }
    protected override void DrawContent(IDrawingContext context) {
      // The opening background goes first so the leaves are painted over it.
      DrawOpeningBackground(context);
      double left = -AbsoluteWidth/2 + Border;
      //левая неподвижная створка
      DrawFlap(context, left, left + FlapLength, 1);
      //правая подвижная створка
      DrawFlap(context, left + BypassLength, left + BypassLength + FlapLength, -1);
    }
  }
}
