/*
 * Models an L-shaped room as a six-vertex polygon: the full width-by-height rectangle with one
 * corner rectangle cut out. The base class reads the outline through GetVertex and
 * GetVertexAmount. Two stored displacements set the size of the notch as fractions of the width
 * and height, clamped to [0,1] when read or written through the Relative properties.
 */
using System;
using Belrelio.Diagrams.Properties;
using Belrelio.Drawing.Connections;
using Belrelio.Framework;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  [StoredClass("FloorPlans.LRoom")]
  public class FloorPlanLRoom : FloorPlanRoomBase {
    public static readonly AutomatedPropertyKey DisplacementXPropertyKey = new AutomatedPropertyKey();
    public static readonly AutomatedPropertyKey DisplacementYPropertyKey = new AutomatedPropertyKey();

    [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
    [UpdatesVisuals]
    [UpdateConnections]
    public double DisplacementX {
      // The stored value can lie outside [0,1] if it is set directly; the geometry only reads the
      // clamped RelativeDisplacementX.
      get {return (double) GetValue(DisplacementXPropertyKey);}
      set {SetValue(DisplacementXPropertyKey, value);}
    }
    public double RelativeDisplacementX {
      get {
        return MathUtilities.Clamp(DisplacementX, 0, 1);
      }
      set {
        DisplacementX = MathUtilities.Clamp(value, 0, 1);
      }
    }
    [UpdatesVisuals]
    [AutomatedProperty(DefaultValue = 0.4, IsNotNull = true)]
    [UpdateConnections]
    public double DisplacementY {
      get {return (double) GetValue(DisplacementYPropertyKey);}
      set {SetValue(DisplacementYPropertyKey, value);}
    }
    public double RelativeDisplacementY {
      get {
        return MathUtilities.Clamp(DisplacementY, 0, 1);
      }
      set {
        DisplacementY = MathUtilities.Clamp(value, 0, 1);
      }
    }
    /// <summary>
    /// One third of the smaller side, so a 90 by 60 room gives 20.
    /// </summary>
    protected override double MaxThickness {
      get {
        return Math.Min(Size.X, Size.Y)/3;
      }
    }
    /// <summary>
    /// For w=100, h=80 and both fractions 0.4, the vertices are (0,0), (0,80), (100,80), (100,32),
    /// (60,32), (60,0). Vertex 0 and any out-of-range number fall to the default case and return
    /// the origin.
    /// </summary>
    public override Vector2D GetVertex(int number) {
      double rdx = RelativeDisplacementX;
      double rdy = RelativeDisplacementY;
      double w = Size.X, h = Size.Y;
      switch(number) {
      default:
        return new Vector2D(0, 0);
      case 1:
        return new Vector2D(0, h);
      case 2:
        return new Vector2D(w, h);
      case 3:
        return new Vector2D(w, h*rdy);
      case 4:
        return new Vector2D(w*(1 - rdx), h*rdy);
      case 5:
        return new Vector2D(w*(1 - rdx), 0);
      }
    }
    public override bool IsClockwisePerimeter {
      get {
        return false;
      }
    }
    /// <summary>
    /// This count must match cases 0 to 5 in GetVertex.
    /// </summary>
    public override int GetVertexAmount() {
      return 6;
    }
  }
}
