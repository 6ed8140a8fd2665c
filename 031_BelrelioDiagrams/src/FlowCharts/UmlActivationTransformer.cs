/*
 * Maps bounds and affine transforms onto a UmlActivation, which is held as a centre and a height.
 * A transform moves the top and bottom mid-points and rebuilds the bar from them. If the centre
 * port hangs on a line port, it is then reattached at the line parameter computed for the new
 * centre.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
  [Transformer(typeof(UmlActivation))]
  public class UmlActivationTransformer : Transformer<UmlActivation>
  {
    public override LogicalBounds GetLogicalBounds()
    {
      return new LogicalBounds(Element.Location, Element.Size);
    }

    public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
    {
      LogicalBounds old = GetLogicalBounds();
      // A box of almost no area gives no usable map from old bounds to new, so the bar is placed
      // directly by centre and height.
      if (old.Square < 1.0E-09)
      {
        Element.Center = newLogicalBounds.GetCenter();
        Element.Height = newLogicalBounds.Size.Y;
        return;
      }

      ApplyAffineTransform(LogicalBounds.BuildAffineTransform(old, newLogicalBounds));
    }

    public override void ApplyAffineTransform(AffineTransform transform)
    {
      Vector2D top = Element.Center + new Vector2D(0, -Element.Height / 2);
      Vector2D bottom = Element.Center + new Vector2D(0, Element.Height / 2);

      top = transform.Apply(top);
      bottom = transform.Apply(bottom);

      // For example, a Y-scale of 2 turns a height of 40 into 80. Any X-scale is lost, because
      // only the two mid-points survive.
      Element.Height = (top - bottom).Length;

      Vector2D newCenter = (top + bottom) / 2;
      Element.Center = newCenter;

      Connector c = ConnectionHelper.GetConnector(Element.CenterPort);
      if (c != null)
      {
        LinePort linePort = c.MasterPort as LinePort;
        if (linePort != null)
        {
          LinePortParameter p = linePort.GetParameter(newCenter) as LinePortParameter;
          p = new LinePortParameter { Portion = p.Portion };

          // The connector is dropped and rebuilt so that the line side takes the new Portion.
          ConnectionHelper.Disconnect(c);
          ConnectionHelper.Connect(
            new ConnectionPoint(linePort, p),
            new ConnectionPoint(Element.CenterPort, null));
        }
      }
    }
  }
}
