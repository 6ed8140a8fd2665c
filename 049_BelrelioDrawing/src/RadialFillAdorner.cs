/*
 * Supplies the drag handles for a radial fill whose geometry passes through fill.Transform. The
 * handles are the centre, a point one radius along the local x axis and a point one radius along
 * the local y axis. Getters map fill coordinates through the transform and then
 * Source.ToGlobalSpace. Setters first map the point back with ToFillSpace and then either change
 * Center and Radius or compose a new transform.
 */
namespace Belrelio.Drawing
{
    public class RadialFillAdorner : GradientFillAdornerBase<RadialFill>
    {
        public RadialFillAdorner(IContainer container, FillEditorService fillService) : base(container, fillService) { }

        protected override Vector2D GetGradientStartPoint(RadialFill fill)
        {
            return FillService.Source.ToGlobalSpace(fill.Transform.Apply(fill.Center));
        }

        protected override Vector2D GetGradientEndPoint(RadialFill fill)
        {
            return FillService.Source.ToGlobalSpace(fill.Transform.Apply(fill.Center + new Vector2D(fill.Radius, 0)));
        }

        protected override void SetGradientStartPoint(RadialFill fill, Vector2D point)
        {
            point = FillService.Source.ToFillSpace(point);
            // The inverse transform turns the dragged point back into the untransformed space in
            // which Center is stored.
            fill.Center = fill.Transform.Inverse().Apply(point);
        }

        /// <summary>
        /// Rotates the transform about the transformed centre by the angle between the old handle
        /// direction and the dragged point. The radius is then measured with the inverse of the new
        /// transform, so this order matters: a stale transform would give the wrong length.
        /// </summary>
        protected override void SetGradientEndPoint(RadialFill fill, Vector2D point)
        {
            point = FillService.Source.ToFillSpace(point);

            Vector2D center = fill.Transform.Apply(fill.Center);
            double oldAngle = (fill.Transform.Apply(fill.Center + new Vector2D(fill.Radius, 0)) - center).Angle;
            double newAngle = (point - center).Angle;

            fill.Transform = fill.Transform * AffineTransform.CreateRotateTransform(center, newAngle - oldAngle);

            fill.Radius = (fill.Center - fill.Transform.Inverse().Apply(point)).Length;
        }

        protected override Vector2D GetGradientEndPoint2(RadialFill fill)
        {
            return FillService.Source.ToGlobalSpace(fill.Transform.Apply(fill.Center + new Vector2D(0, fill.Radius)));
        }

        /// <summary>
        /// Composes the transform with one built from three point pairs. The centre and first end
        /// point keep their places while the second end point moves to the dragged point, which
        /// lets the ellipse skew or stretch along that axis.
        /// </summary>
        protected override void SetGradientEndPoint2(RadialFill fill, Vector2D point)
        {
            point = FillService.Source.ToFillSpace(point);

            Vector2D o = fill.Transform.Apply(fill.Center);
            Vector2D p1 = fill.Transform.Apply(fill.Center + new Vector2D(fill.Radius, 0));
            Vector2D p2 = fill.Transform.Apply(fill.Center + new Vector2D(0, fill.Radius));

            fill.Transform = fill.Transform * AffineTransform.CreateByPoints(o, p1, p2, o, p1, point);
        }

        /// <summary>
        /// Turns on the second end point, the one along the local y axis.
        /// </summary>
        protected override bool ShowPoint2 => true;
    }
}
