/*
 * Draws an ordinate-style dimension. A callout line runs from EndPoint to a CalloutPoint, which
 * sits CalloutSize beyond StartPoint along Direction. The label is placed at CalloutPoint and
 * shows the distance between StartPoint and EndPoint on the axis perpendicular to Direction.
 * Moving the label changes CalloutSize, because TextPosition forwards to CalloutPoint.
 */
using System;
using System.ComponentModel;
using Belrelio.Diagrams.Properties;
using Belrelio.Drawing;
using Belrelio.Framework;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FloorPlans {
  /// <summary>
  /// Размер в стиле ISO 128-24
  /// </summary>
  [StoredClass("FloorPlans.OrdinateDimension")]
  public class FloorPlanOrdinateDimension : FloorPlanDimensionBase {
    public static readonly AutomatedPropertyKey CalloutSizePropertyKey = new AutomatedPropertyKey();
    public static readonly AutomatedPropertyKey DirectionPropertyKey = new AutomatedPropertyKey();

    public FloorPlanOrdinateDimension() {
      // The white background is the default behind the label text.
      TextBackground = FillPattern.White;
    }
    /// <summary>
    /// Размер выноски(оси), длина участка, выходящей 
    /// из EndPoint перпендикулярно размеру
    /// </summary>
    [AutomatedProperty(DefaultValue = 40, IsNotNull = true), UpdatesVisuals]
    public double CalloutSize {
      get {return (double) GetValue(CalloutSizePropertyKey);}
      set {SetValue(CalloutSizePropertyKey, value);}
    }
    [UpdatesVisuals]
    [AutomatedProperty(DefaultValue = Direction.Top, IsNotNull = true)]
    public Direction Direction {
      get {return (Direction) GetValue(DirectionPropertyKey);}
      set {SetValue(DirectionPropertyKey, value);}
    }
    /// <summary>
    /// Координата конца выноски 
    /// </summary>
    public Vector2D CalloutPoint {
      get {
        // The CalloutPoint takes StartPoint's coordinate on the Direction axis plus CalloutSize,
        // and EndPoint's coordinate on the perpendicular axis.
        Direction perpDirection = Vector2D.PerpendicularDirection(Direction);
        return new Vector2D(Direction, StartPoint[Direction] + CalloutSize
                            , EndPoint[perpDirection]);
      }
      set {
        // Only the Direction component of the dragged point is kept. Its perpendicular part is
        // dropped, because that part always follows EndPoint.
        CalloutSize = (value - StartPoint)[Direction];
      }
    }
    public override string DigitalText {
      get {
        Direction perpDirection = Vector2D.PerpendicularDirection(Direction);
        // The sign of the offset is dropped below. The value is then converted to drawing units
        // and formatted with up to two decimals, so 12.5 shows as "12.5" and 3 shows as "3".
        double outLenght = (EndPoint - StartPoint)[perpDirection];
        return $"{ConvertToDrawingUnit(Math.Abs(outLenght)):0.##}";
      }
    }
    public override Vector2D TextPosition {
      get {
        return CalloutPoint;
      }
      set {
        CalloutPoint = value;
      }
    }
    public override Vector2D TextPivot {
      get {
        // The pivot is fixed and does not follow Direction.
        return new Vector2D(0.5, 1); //пока без поворота – читается лучше
      }
    }
    /// <summary>
    /// The bounds cover only the three points and not the extent of the label text.
    /// </summary>
    public override Rectangle2D GetBoundingBox() {
      return GeometryUtilities.CalculateBounds(new Vector2D[]{
                                                 StartPoint,
                                                 EndPoint,
                                                 CalloutPoint}
        );
    }
    protected override void DrawContent(IDrawingContext context) {
      //выноска
      DrawLine(context, CalloutPoint, EndPoint);
      context.DrawText(ActualText, TextPosition, TextPivot, TextAlign.Center, this.GetFont()
                       , TextFill, TextBackground);
    }
  }
}
