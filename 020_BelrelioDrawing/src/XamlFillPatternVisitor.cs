/*
 * Converts a FillPattern into a WPF Brush by double dispatch. GetBrush creates a visitor, the fill
 * calls back the Visit overload for its own type, and that overload stores a brush in a field that
 * GetBrush then returns. Gradient and solid fills map directly onto WPF brushes. A hatch fill is
 * rendered once into a small canvas by a separate XamlDrawingContext and tiled as a VisualBrush,
 * and a bitmap fill becomes a tiled ImageBrush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class XamlFillPatternVisitor : IFillPatternVisitor
    {
        /// <summary>
        /// Stays null when the visited overload assigns nothing, as for a bitmap fill whose image
        /// can't be decoded.
        /// </summary>
        private Brush brush;

        public int Width {get; set;} = 100;

        public int Height {get; set;} = 100;


        public static Brush GetBrush(FillPattern fill, int width = 100, int height = 100)
        {
            XamlFillPatternVisitor visitor = new XamlFillPatternVisitor { Width = width, Height = height };
            fill.Visit(visitor);
            return visitor.brush;
        }

        public void Visit(LinearFill fill)
        {
            var startPoint = fill.GetStartGradientPoint();
            var endPoint = fill.GetEndGradientPoint();
            // Two stops at offsets 0 and 1 carry the start and end colors. The constructor's angle
            // of 0 is overridden by the explicit start and end points.
            brush = new LinearGradientBrush(
                    new GradientStopCollection()
                    {
                        new GradientStop {Color = fill.StartColor.AsXamlColor(), Offset = 0.0},
                        new GradientStop {Color = fill.EndColor.AsXamlColor(), Offset = 1.0}
                    }, 0.0)
            {
                StartPoint = startPoint.AsPoint(),
                EndPoint = endPoint.AsPoint()
            };
        }

        public void Visit(MultiStepLinearFill fill)
        {
            var startPoint = fill.StartPoint;
            var endPoint = fill.EndPoint;

            var xamlStops = new GradientStopCollection();
            foreach (var stop in fill.Stops)
                xamlStops.Add(new GradientStop
                {
                    Color = stop.Color.AsXamlColor(),
                    Offset = stop.Offset
                });

            brush = new LinearGradientBrush(
                    xamlStops,
                    0
                    )
            {
                StartPoint = startPoint.AsPoint(),
                EndPoint = endPoint.AsPoint()
            };
        }

        public void Visit(RadialFill fill)
        {
            var xamlStops = new GradientStopCollection();
            foreach (var stop in fill.Stops)
                xamlStops.Add(new GradientStop
                {
                    Color = stop.Color.AsXamlColor(),
                    Offset = stop.Offset
                });

            // The gradient originates at the center, and the radius is equal on both axes.
            brush = new RadialGradientBrush(
                    xamlStops
                )
            {
                GradientOrigin = fill.Center.AsPoint(),
                Center = fill.Center.AsPoint(),
                RadiusX = fill.Radius,
                RadiusY = fill.Radius
            };

        }

        public void Visit(SolidFill fill)
        {
            brush = new System.Windows.Media.SolidColorBrush(fill.Color.AsXamlColor());
        }

        public void Visit(HatchFill fill)
        {
            Vector2D size = fill.GetPatternSize();
            // ClipToBounds keeps the pattern drawing within one tile.
            Canvas canvas = new Canvas()
            {
                Width = size.X,
                Height = size.Y,
                ClipToBounds = true
            };
            XamlDrawingContext drawingContext = new XamlDrawingContext();
            drawingContext.SetCanvas(canvas);
            fill.DrawPattern(drawingContext, true);

            var canvasPattern = new Rectangle2D(new Vector2D(0, 0), size);
            var patternRect = canvasPattern.AsRect();

            // An absolute viewport of exactly the pattern size, anchored top-left with no stretch,
            // repeats the canvas at its drawn size.
            brush = new VisualBrush()
            {
                Visual = canvas,
                TileMode = TileMode.Tile,
                Stretch = Stretch.None,
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top,

                ViewportUnits = BrushMappingMode.Absolute,
                Viewport = patternRect
            };
        }

        public void Visit(BitmapFill fill)
        {
            var source = XamlDrawingContext.GetImageSource(fill.ImageData);
            if(source != null)
            {
                brush = new ImageBrush()
                {
                    ImageSource = source,
                    TileMode = TileMode.Tile,
                    RelativeTransform = GetTransform(fill.Transform)
                    
                };
            }

        }

        /// <summary>
        /// Uses the same field mapping onto the WPF Matrix as XamlDrawingContext.
        /// </summary>
        private Transform GetTransform(AffineTransform t)
        {
            return new MatrixTransform(t.M00, t.M10, t.M01, t.M11, t.M02, t.M12);
        }
    }
}
