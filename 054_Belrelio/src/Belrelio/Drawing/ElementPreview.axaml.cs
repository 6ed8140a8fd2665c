/*
 * Renders one IDrawingElement through the assigned IProjector, scaled to fit and centred in the
 * Skia canvas. When DrawDelay is set, element Invalidated notifications restart a two-second
 * DispatcherTimer instead of repainting at once. Other changes repaint immediately, but only while
 * IsActive is true. Every request sets _isDirty, and a finished render clears it, so turning
 * IsActive on later performs a skipped repaint. A page is sized by the bounds of all its sheets
 * and filled with its own background colour unless that colour is transparent.
 */
using Belrelio;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using System;

namespace Belrelio.Drawing
{
    public partial class ElementPreview : UserControl
    {

        /// <summary>
        /// Set by every repaint request and cleared only after a render in which both the element
        /// and the projector were present.
        /// </summary>
        private bool _isDirty = false;
        private Avalonia.Threading.DispatcherTimer _timer;

        private IDrawingElement _drawingElement;
        private IProjector _projector;
        private bool _isActive;
        private bool _drawDelay=false;

        public static readonly DirectProperty<ElementPreview, IDrawingElement> DrawingElementProperty =
                            AvaloniaProperty.RegisterDirect<ElementPreview, IDrawingElement>(
                                nameof(DrawingElement),
                                o => o.DrawingElement,
                                (o, v) => o.DrawingElement = v);

        public static readonly DirectProperty<ElementPreview, IProjector> ProjectorProperty =
                            AvaloniaProperty.RegisterDirect<ElementPreview, IProjector>(
                                nameof(Projector),
                                o => o.Projector,
                                (o, v) => o.Projector = v);

        public static readonly DirectProperty<ElementPreview, bool> IsActiveProperty =
                           AvaloniaProperty.RegisterDirect<ElementPreview, bool>(
                               nameof(IsActive),
                               o => o.IsActive,
                               (o, v) => o.IsActive = v,
                               false);

        public static readonly DirectProperty<ElementPreview, bool> DrawDelayProperty =
                           AvaloniaProperty.RegisterDirect<ElementPreview, bool>(
                               nameof(DrawDelay),
                               o => o.DrawDelay,
                               (o, v) => o.DrawDelay = v,
                               false);
        private Skia.SkiaDrawingContext _context = new Skia.SkiaDrawingContext();

        public ElementPreview()
        {
            this.InitializeComponent();
            skiaCanvas.RenderSkia += Canvas_RenderSkia;
        }

        public IDrawingElement DrawingElement
        {
            get => _drawingElement;
            set
            {
                // Detached before the assignment and reattached in both branches, so assigning the
                // same value still leaves exactly one subscription.
                Unsubscribe();
                if (SetAndRaise(DrawingElementProperty, ref _drawingElement, value))
                {
                    Subscribe();
                    InvalidateSkiaCanvas();
                }
                else
                {
                    Subscribe();
                }
            }
        }

        public IProjector Projector
        {
            get => _projector;
            set
            {
              if(SetAndRaise(ProjectorProperty, ref _projector, value))
                {
                    InvalidateSkiaCanvas();
                }
            }
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
               if( SetAndRaise(IsActiveProperty, ref _isActive, value))
                {
                    // Only switching to active with a pending change forces a redraw.
                    if (_isActive && _isDirty)
                    {
                        InvalidateSkiaCanvas();
                    }
                }
            }
        }

        public bool DrawDelay
        {
            get => _drawDelay;
            set => SetAndRaise(DrawDelayProperty, ref _drawDelay, value);
        }

        private void Canvas_RenderSkia(SkiaSharp.SKCanvas canvas)
        {
            // Without both objects nothing is drawn, not even the clear, and _isDirty stays set.
            if (DrawingElement != null && Projector != null)
            {
                canvas.Clear(SkiaSharp.SKColor.Parse("#FFFFFF"));

                _context.StartDraw(canvas);
               
                Vector2D containerSize = new Vector2D(skiaCanvas.Bounds.Width, skiaCanvas.Bounds.Height);
                Rectangle2D boundingBox = DrawingElement.GetBoundingBox();
                Color backgroundColor = Color.White;

                if (DrawingElement is IPage page)
                {
                    boundingBox = PageUtilities.GetPageMetrics(page, _context).AllSheetsBounds;
                    if (!page.BackgroundColor.IsTransparent)
                    {
                        backgroundColor = page.BackgroundColor;
                    }
                }

                // A size of zero or below Epsilon on one axis gives a factor of 0 for that axis
                // instead of a division by zero.
                Vector2D size = boundingBox.Size;
                // A zero-width or zero-height box gives a factor of 0 instead of dividing by zero;
                // that axis is left out of the fit, and if both are, the factor is 1.
                double x = Math.Abs(size.X) > GeometryUtilities.Epsilon ? containerSize.X / size.X: 0;
                double y = Math.Abs(size.Y) > GeometryUtilities.Epsilon ? containerSize.Y / size.Y: 0;
                
                // Zero factors drop out. For a 200x100 container and a 50x100 box, x=4 and y=1, so
                // the scale is 1. For a 0x100 box, x=0, so y=1 is used. If both are 0, the factor
                // falls back to 1.
                double scaleFactor = x == 0 ? y : y == 0 ? x : Math.Min(x ,y);
                if (scaleFactor == 0)
                {
                    scaleFactor = 1;
                }

                // Computed in unscaled units, so the box centre lands on the container centre
                // after scaling. For a 200x100 container and a 50x100 box at (10,20) with scale 1:
                // (100,50)-(25,50)-(10,20) gives (65,-20).
                var translation = (containerSize / scaleFactor) / 2d - size / 2d - boundingBox.Location;

                // Top-left of the scaled box when centred, in container pixels. With the same
                // numbers: (100,50)-(25,50) gives (75,0), and pageSize is 50x100.
                var contOffset = (containerSize / 2d) - (size * scaleFactor/ 2d);
                Vector2D pageSize = size * scaleFactor;

                AffineTransform transform = AffineTransform.CreateTranslateTransform(translation);
                transform *= AffineTransform.CreateScaleTransform(new Vector2D(scaleFactor, scaleFactor));

                // Drawn before StartTransform, so contOffset and pageSize are used as container
                // coordinates.
                _context.DrawRectangle(contOffset, pageSize, 0, new SolidFill(backgroundColor), null);
                _context.StartTransform(transform);
                Projector.Draw(DrawingElement, _context);

                _context.EndTransform();
                _context.EndDraw();

                _isDirty = false;
            }
        }
        private void Unsubscribe()
        {
            if(_drawingElement!=null)
            {
                _drawingElement.Invalidated -= Element_Invalidated;
            }
        }
        private void Subscribe()
        {
            if (_drawingElement != null)
            {
                _drawingElement.Invalidated +=Element_Invalidated;
            }
        }
        private void Element_Invalidated(object? sender, InvalidateNotification e)
        {
            InvalidateSkiaCanvas(true);
        }
        private void InvalidateSkiaCanvas(bool withDelay=false)
        {
            _isDirty = true;

            // Only element notifications take the delayed path, and only when DrawDelay is true.
            if (withDelay && DrawDelay)
            {
                if (_timer == null)
                {
                    _timer = new Avalonia.Threading.DispatcherTimer();
                    _timer.Interval = TimeSpan.FromSeconds(2);
                    _timer.Tick += (e, f) =>
                    {
                        skiaCanvas.InvalidateCanvas();
                    };
                }
                // Restarting makes the two seconds count from the latest notification.
                if (_timer.IsEnabled)
                {
                    _timer.Stop();
                }
                _timer.Start();
            }
            else
            {
                // An immediate repaint cancels any pending delayed one.
                if (_timer != null && _timer.IsEnabled)
                {
                    _timer.Stop();
                }
                // While inactive, only the dirty flag records the request.
                if (IsActive)
                {
                    skiaCanvas.InvalidateCanvas();
                }
            }
        }
    }
}
