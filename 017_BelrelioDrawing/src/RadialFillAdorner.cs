/*
 * Provides an adorner for radial gradients whose handles follow the fill's Transform. The center
 * handle, a radius handle along the local x axis and a second handle along the local y axis are
 * mapped through Transform and then to global space. Dragging them moves the center, rotates and
 * resizes the radius, or skews the second axis.
 */
namespace Belrelio.Drawing
{
    using Belrelio;

    public class RadialFillAdorner : GradientFillAdornerBase<RadialFill>
    {
        public RadialFillAdorner(IContainer container, FillEditorService fillService)
            : base(container, fillService)
        {
        }

        protected override Vector2D GetGradientStartPoint(RadialFill fill)
        {
            return this.FillService.Source.ToGlobalSpace(fill.Transform.Apply(fill.Center));
        }

        protected override Vector2D GetGradientEndPoint(RadialFill fill)
        {
            return this.FillService.Source.ToGlobalSpace(fill.Transform.Apply(fill.Center + new Vector2D(fill.Radius, 0)));
        }

        protected override void SetGradientStartPoint(RadialFill fill, Vector2D point)
        {
            point = this.FillService.Source.ToFillSpace(point);
            // The center is stored before the transform, so the dropped point is mapped back
            // through the inverse transform.
            fill.Center = fill.Transform.Inverse().Apply(point);
        }

        protected override void SetGradientEndPoint(RadialFill fill, Vector2D point)
        {
            point = this.FillService.Source.ToFillSpace(point);
            var center = fill.Transform.Apply(fill.Center);

            var angle1 = (fill.Transform.Apply(fill.Center + new Vector2D(fill.Radius, 0)) - center).Angle;
            var angle2 = (point - center).Angle;

            // First rotates about the transformed center by the angle between the old radius
            // handle and the dropped point. It then reads the radius through the new inverse,
            // which puts the radius handle on that point.
            fill.Transform *= AffineTransform.CreateRotateTransform(center, angle2 - angle1);
            fill.Radius = (fill.Center - fill.Transform.Inverse().Apply(point)).Length;
        }

        protected override Vector2D GetGradientEndPoint2(RadialFill fill)
        {
            return this.FillService.Source.ToGlobalSpace(fill.Transform.Apply(fill.Center + new Vector2D(0, fill.Radius)));
        }

        protected override void SetGradientEndPoint2(RadialFill fill, Vector2D point)
        {
            point = this.FillService.Source.ToFillSpace(point);
            var center = fill.Transform.Apply(fill.Center);
            var p1 = fill.Transform.Apply(fill.Center + new Vector2D(fill.Radius, 0));
            var p2 = fill.Transform.Apply(fill.Center + new Vector2D(0, fill.Radius));

            // Builds a map from three source and three target points that keeps the center and the
            // x-axis handle fixed and moves the y-axis handle to the dropped point. That map is
            // composed onto Transform.
            var transform = AffineTransform.CreateByPoints(center, p1, p2, center, p1, point);
            fill.Transform *= transform;
        }

        protected override bool ShowPoint2
        {
            get
            {
                return true;
            }
        }
    }
}
