/*
 * Turns a fill pattern into a Direct2D brush by visiting it. Build creates a builder bound to a
 * render target, bounds and opacity. The pattern then calls the Visit overload for its own type,
 * which stores the new brush for Build to return. Gradient points are relative to the bounds, so
 * one pattern stretches to each shape it fills. Hatch and bitmap fills throw
 * NotSupportedException.
 */
using System;
using SharpDX.Direct2D1;
using SharpDX;
using SharpDX.Mathematics.Interop;

namespace Belrelio.Drawing
{
    public class Direct2DFillPatternBuilder: IFillPatternVisitor
    {
        private readonly RenderTarget renderTarget;
        private readonly Rectangle2D bounds;
        private readonly double opacity;
        public Direct2DFillPatternBuilder(RenderTarget renderTarget, Rectangle2D bounds, double opacity)
        {
            this.renderTarget = renderTarget;
            this.bounds = bounds;
            this.opacity = opacity;
        }

        Brush resultBrush;
        public static Brush Build(RenderTarget renderTarget, FillPattern fillPattern, Rectangle2D bounds, double opacity)
        {
            Direct2DFillPatternBuilder builder = new Direct2DFillPatternBuilder(renderTarget, bounds, opacity);

            fillPattern.Visit(builder);

            return builder.resultBrush;
        }

        /// <summary>
        /// Maps a point in 0–1 relative coordinates into the bounds as location plus size scaled
        /// per component. With bounds at (10, 20) sized 100 by 50, the point (0.5, 1) becomes (60,
        /// 70).
        /// </summary>
        private RawVector2 ConvertRelativePoint(Vector2D point)
        {
            return Direct2DConverter.ConvertPoint(this.bounds.Location + bounds.Size.MultiplyComponents(point));
        }

        /// <summary>
        /// A plain linear fill is converted to the multi-step form and handled by that overload.
        /// </summary>
        public void Visit(LinearFill fill)
        {
            this.Visit(fill.ConvertToMultiStepLinear());
        }

        /// <summary>
        /// The identity brush transform keeps the start and end points in the same coordinates as
        /// the geometry. Stop colors are blended in standard RGB gamma and clamped beyond the end
        /// points.
        /// </summary>
        public void Visit(MultiStepLinearFill fill)
        {
            var brushProperties = new SharpDX.Direct2D1.BrushProperties
            {
                Opacity = (float)opacity,
                Transform = new RawMatrix3x2
                {
                    M11 = 1,
                    M12 = 0,
                    M21 = 0,
                    M22 = 1,
                    M31 = 0,
                    M32 = 0
                }
            };

            var properties = new LinearGradientBrushProperties
            {
                StartPoint = this.ConvertRelativePoint(fill.StartPoint),
                EndPoint = this.ConvertRelativePoint(fill.EndPoint)
            };

            SharpDX.Direct2D1.GradientStopCollection stops = new SharpDX.Direct2D1.GradientStopCollection(renderTarget,
                Direct2DConverter.ConvertGradientStops(fill.Stops), SharpDX.Direct2D1.Gamma.StandardRgb,
                SharpDX.Direct2D1.ExtendMode.Clamp);

            this.resultBrush = new LinearGradientBrush(renderTarget, properties, brushProperties, stops);
        }

        public void Visit(RadialFill fill)
        {
            var brushProperties = new BrushProperties
            {
                Opacity = (float)opacity,
                Transform = new RawMatrix3x2
                {
                    M11 = 1,
                    M12 = 0,
                    M21 = 0,
                    M22 = 1,
                    M31 = 0,
                    M32 = 0
                }
            };

            // Only the center is relative to the bounds. The radius is an absolute length used in
            // both directions, so the gradient is always circular and does not scale with the
            // shape.
            var properties = new RadialGradientBrushProperties
            {
                Center = this.ConvertRelativePoint(fill.Center),
                RadiusX = (float)fill.Radius,
                RadiusY = (float)fill.Radius
            };

            SharpDX.Direct2D1.GradientStopCollection stops = new SharpDX.Direct2D1.GradientStopCollection(renderTarget, Direct2DConverter.ConvertGradientStops(fill.Stops));

            this.resultBrush = new RadialGradientBrush(renderTarget, properties, brushProperties, stops);
        }

        /// <summary>
        /// A solid brush ignores the bounds; only the color and the opacity are used.
        /// </summary>
        public void Visit(SolidFill fill)
        {
            var brushProperties = new SharpDX.Direct2D1.BrushProperties
            {
                Opacity = (float)opacity,
                Transform = new RawMatrix3x2
                {
                    M11 = 1,
                    M12 = 0,
                    M21 = 0,
                    M22 = 1,
                    M31 = 0,
                    M32 = 0
                }
            };
            this.resultBrush = new SolidColorBrush(this.renderTarget, Direct2DConverter.ConvertColor(fill.Color),
                brushProperties);
        }

        public void Visit(HatchFill hatchFill)
        {
            throw new NotSupportedException();
        }

        public void Visit(BitmapFill fill)
        {
            throw new NotSupportedException();
        }
    }
}
