/*
 * Provides a simpler radial adorner that ignores the fill's Transform. The center handle sets
 * Center directly in fill space, and the second handle sets Radius to its distance from the
 * center; for example, center (0.5, 0.5) and point (0.8, 0.9) give radius 0.5. The second-axis
 * accessors throw NotSupportedException, and ShowPoint2 reports false.
 */
namespace Belrelio.Drawing
{
    using System;
    using Belrelio;

    public class SimpleRadialFillAdorner : GradientFillAdornerBase<RadialFill>
    {
        public SimpleRadialFillAdorner(IContainer container, FillEditorService fillService)
            : base(container, fillService)
        {
        }

        protected override Vector2D GetGradientStartPoint(RadialFill fill)
        {
            return this.FillService.Source.ToGlobalSpace(fill.Center);
        }

        protected override Vector2D GetGradientEndPoint(RadialFill fill)
        {
            return this.FillService.Source.ToGlobalSpace(fill.Center + new Vector2D(fill.Radius, 0));
        }

        protected override void SetGradientStartPoint(RadialFill fill, Vector2D point)
        {
            point = this.FillService.Source.ToFillSpace(point);
            fill.Center = point;
        }

        protected override void SetGradientEndPoint(RadialFill fill, Vector2D point)
        {
            point = this.FillService.Source.ToFillSpace(point);
            fill.Radius = (fill.Center - point).Length;
        }

        protected override Vector2D GetGradientEndPoint2(RadialFill fill)
        {
            throw new NotSupportedException();
        }

        protected override void SetGradientEndPoint2(RadialFill fill, Vector2D point)
        {
            throw new NotSupportedException();
        }

        protected override bool ShowPoint2
        {
            get
            {
                return false;
            }
        }
    }
}
