/*
 * Draws a column as a rectangle or an ellipse, chosen by Kind. Inside it draws a closed outline
 * shaped like an I-beam, with two flanges joined by a central web. The outline is inset by a
 * fraction of the column's size, and that fraction depends on the kind.
 */
using System.Collections.Generic;
using Belrelio.Diagrams.Properties;
using Belrelio.Drawing;
using Belrelio.Framework;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  [StoredClass("FloorPlans.Column")]
  public class FloorPlanColumn : RectangleBase {
    public FloorPlanColumn() {
      StyleName = "Solid shape";
    }
    public static readonly AutomatedPropertyKey KindPropertyKey = new AutomatedPropertyKey(FloorPlanColumnKind.Rectangular);
    [UpdatesVisuals]
    [AutomatedProperty]
    public FloorPlanColumnKind Kind {
      get {return (FloorPlanColumnKind) GetValue(KindPropertyKey);}
      set {SetValue(KindPropertyKey, value);}
    }
    protected override void DrawContent(IDrawingContext context) {
      // Kinds not handled by the switch draw no outer shape and keep this inset of 0.1.
      double k = 0.1; //доля от габарита, занимаемая чертой слоя
      switch(Kind) {
      case FloorPlanColumnKind.Rectangular:
        DrawRectangle(context, Vector2D.Empty, Size);
        k = 0.15;
        break;
      case FloorPlanColumnKind.Circular:
        DrawEllipse(context, Vector2D.Empty, Size);
        k = 0.25;
        break;
      }
      //отрисовываем внутренние линии, обозначающие слои обшивки
      double w = Size.X, h = Size.Y;
      // For example, a 100 by 200 column gives min(10, 20, 20) = 10 for the flange and web
      // thickness.
      double l = MathUtilities.Min(10, w/5, h/10); //полная толщина слоя
      // For a 100 by 200 rectangular column, k = 0.15 gives xl = 15 and yl = 30.
      double xl = w*k, yl = h*k; //отступы для внутренних линий
      // The points go round the I-shape: along the top flange, down the right side of the web,
      // across the bottom flange, and back up the left side of the web.
      List<Vector2D> pts = new List<Vector2D>();
      pts.Add(new Vector2D(xl, yl));
      pts.Add(new Vector2D(w - xl, yl));
      pts.Add(new Vector2D(w - xl, yl + l));
      pts.Add(new Vector2D(w/2 + l/2, yl + l));
      pts.Add(new Vector2D(w/2 + l/2, h - yl - l));
      pts.Add(new Vector2D(w - xl, h - yl - l));
      pts.Add(new Vector2D(w - xl, h - yl));
      pts.Add(new Vector2D(xl, h - yl));
      pts.Add(new Vector2D(xl, h - yl - l));
      pts.Add(new Vector2D(w/2 - l/2, h - yl - l));
      pts.Add(new Vector2D(w/2 - l/2, yl + l));
      pts.Add(new Vector2D(w/2 - l/2, yl + l));
      pts.Add(new Vector2D(xl, yl + l));
      DrawClosedPolyLine(context, pts.ToArray());
    }
  }
}
