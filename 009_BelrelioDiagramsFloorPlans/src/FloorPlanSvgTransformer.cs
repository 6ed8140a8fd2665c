/*
 * Flips a placed SVG by handing its rotation to FlipUtilities, with callbacks that rotate it about
 * its bounding box centre and that toggle FlipX or FlipY for the given direction.
 */
namespace Belrelio.Diagrams.FloorPlans
{
  using Belrelio.Drawing;


  [Transformer(typeof(FloorPlanSvg))]
  public class FloorPlanSvgTransformer : RectangleElementTransformer<FloorPlanSvg>
  {
    public override void Flip(Direction direction)
    {
      // The rotate callback receives degrees and converts them to radians before rotating.
      FlipUtilities.FlipRotatedShape(direction, this.Element.Rotation, (double a) => { this.Rotate(this.Element.GetBoundingBox().Center, GeometryUtilities.ConvertToRadians(a)); }, (Direction d) => 
        {
          if (d == Direction.Horizontal)
          { 
            this.Element.FlipX = !this.Element.FlipX; 
          }
          else
          { 
            this.Element.FlipY = !this.Element.FlipY; 
          }
        }
      );
    }
  }
}
