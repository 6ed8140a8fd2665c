/*
 * Supplies radial fill handles that ignore fill.Transform. The centre handle sets Center directly,
 * and the end handle sets Radius to its distance from Center, both in fill space. The second-point
 * accessors throw NotSupportedException, and ShowPoint2 returns false.
 */
using System;

namespace Belrelio.Drawing
{
    public class SimpleRadialFillAdorner : GradientFillAdornerBase<RadialFill>
    {
        public SimpleRadialFillAdorner(IContainer container, FillEditorService fillService) : base(container, fillService) { }

        protected override Vector2D GetGradientStartPoint(RadialFill fill)
        {
            return FillService.Source.ToGlobalSpace(fill.Center);
        }

        protected override Vector2D GetGradientEndPoint(RadialFill fill)
        {
            return FillService.Source.ToGlobalSpace(fill.Center + new Vector2D(fill.Radius, 0));
        }

        protected override void SetGradientStartPoint(RadialFill fill, Vector2D point)
        {
            point = FillService.Source.ToFillSpace(point);
            fill.Center = point;
        }

        /// <summary>
        /// With centre (0.5, 0.5) and a dragged point (0.8, 0.9) in fill space, the radius becomes
        /// 0.5.
        /// </summary>
        protected override void SetGradientEndPoint(RadialFill fill, Vector2D point)
        {
            point = FillService.Source.ToFillSpace(point);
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

        /// <summary>
        /// Turns off the second end point, whose accessors above throw.
        /// </summary>
        protected override bool ShowPoint2 => false;
    }
}
