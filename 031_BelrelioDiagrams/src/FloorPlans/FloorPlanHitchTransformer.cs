using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
    [Transformer(typeof(FloorPlanHitch))]
	public class FloorPlanHitchTransformer : Transformer<FloorPlanHitch>
    {
        public override LogicalBounds GetLogicalBounds()
        {
            // The bounds use the hitch's absolute width and its height.
            return new LogicalBounds(Element.LeftTopPoint, new Vector2D(Element.AbsoluteWidth, Element.Height), Element.Rotation);
        }

        public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
        {
            // Only center, width and rotation are taken, so Size.Y of the new bounds is never
            // applied to the element.
            Element.Center = newLogicalBounds.GetCenter();
            Element.AbsoluteWidth = newLogicalBounds.Size.X;
            Element.Rotation = newLogicalBounds.Rotation;
        }

        public override void ApplyAffineTransform(AffineTransform transform)
        {
            // Builds the two ends of the hitch axis: half the width on each side of Center, turned
            // by Rotation converted from degrees.
            Vector2D start = Element.Center + (new Vector2D(-Element.AbsoluteWidth/2, 0).Rotate(GeometryUtilities.ConvertToRadians(Element.Rotation)));
            Vector2D end = Element.Center + (new Vector2D(Element.AbsoluteWidth/2, 0).Rotate(GeometryUtilities.ConvertToRadians(Element.Rotation)));
            start = transform.Apply(start);
            end = transform.Apply(end);
            // Rebuilds center, rotation and width from the transformed ends. Example: center
            // (0,0), width 10 and rotation 0 give ends (-5,0) and (5,0); scaling by 2 moves them
            // to (-10,0) and (10,0), giving width 20 and rotation 0. Thickness is not changed.
            Element.Center = (start + end) / 2;
            Element.Rotation = GeometryUtilities.ConvertToDegrees((end - start).Angle);
            Element.AbsoluteWidth = (start - end).Length;
        }
    }
}
