/*
 * Draws a preview of an IDrawingElement through an IProjector on a Skia canvas, scaled to fit and
 * centred. Repaints are requested when the element raises Invalidated (handled only while loaded),
 * on resize and on property changes. With DrawDelay on, element invalidations are held back by a
 * two-second DispatcherTimer that restarts on each one, so a burst leads to a single repaint.
 * isDirty records that a repaint is owed; IsActive decides whether InvalidateCanvas actually asks
 * the canvas to repaint, and turning IsActive on or off repaints only if something is owed.
 * Painting pushes a fit transform inside an optional DPI scale, raises BeforeDraw and calls the
 * projector.
 */
using SkiaSharp;
using SkiaSharp.Views.WPF;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Drawing
{
    public partial class ElementPreview : UserControl
    {
        bool isLoaded = false;
        /// <summary>
        /// Starts true and is set by every InvalidateCanvas call. It is cleared only at the end of
        /// a successful paint, so a change to IsActive can repaint whatever was skipped.
        /// </summary>
        bool isDirty = true;

        public ElementPreview()
        {
            InitializeComponent();
            Loaded += (d, e) =>
            {
                isLoaded = true;
                Subscribe();
                InvalidateCanvas(false);
            };
            Unloaded += (d, e) =>
            {
                isLoaded = false;
                Unsubscribe();
            };

            SizeChanged += (d, e) =>
                {
                    InvalidateCanvas(false);
                };
        }

        public static readonly DependencyProperty DrawingElementProperty =
            DependencyProperty.Register("DrawingElement", typeof(object), typeof(ElementPreview), new PropertyMetadata(null, OnDrawingElementChanged));

        public object DrawingElement
        {
            get { return GetValue(DrawingElementProperty); }
            set { SetValue(DrawingElementProperty, value); }
        }

        static void OnDrawingElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ElementPreview).OnDrawingElementChanged(e.NewValue, e.OldValue);
        }

        IDrawingElement element;

        /// <summary>
        /// Detaches from the old element before the field is replaced. A value that is not an
        /// IDrawingElement leaves the field null, which suppresses drawing.
        /// </summary>
        void OnDrawingElementChanged(object newValue, object oldValue)
        {
            if (isLoaded)
            {
                Unsubscribe();
            }
            element = newValue as IDrawingElement;
            if (isLoaded)

            {
                Subscribe();
            }
            InvalidateCanvas(false);
        }

        public static readonly DependencyProperty ProjectorProperty =
            DependencyProperty.Register("Projector", typeof(IProjector), typeof(ElementPreview), new PropertyMetadata(null, OnProjectorChanged));

        public IProjector Projector
        {
            get { return (IProjector)GetValue(ProjectorProperty); }
            set { SetValue(ProjectorProperty, value); }
        }

        static void OnProjectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ElementPreview).OnProjectorChanged((IProjector)e.NewValue, (IProjector)e.OldValue);
        }

        /// <summary>
        /// Repaints at once, without going through the delay timer or the IsActive check.
        /// </summary>
        void OnProjectorChanged(IProjector newValue, IProjector oldValue)
        {
            projector = newValue;
            canvas.InvalidateVisual();
        }

        /// <summary>
        /// Defaults to true, so a preview paints unless IsActive is turned off.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(ElementPreview), new PropertyMetadata(true, OnIsActiveChanged));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ElementPreview).OnIsActiveChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        /// <summary>
        /// Runs for a change in either direction and invalidates the canvas directly. The paint
        /// handler does not itself check IsActive.
        /// </summary>
        void OnIsActiveChanged(bool newValue, bool oldValue)
        {
            if (isDirty)
            {
                canvas.InvalidateVisual();
            }
        }

        IProjector projector;

        /// <summary>
        /// Created on the first delayed invalidation and kept for later ones.
        /// </summary>
        DispatcherTimer timer;

        void Unsubscribe()
        {
            if (element != null)
            {
                element.Invalidated -= Element_Invalidated;
            }
        }

        void Subscribe()
        {
            if (element != null)
            {
                element.Invalidated += Element_Invalidated;
            }
        }

        /// <summary>
        /// Element invalidations are the only requests that ask for the delay; loading, resizing
        /// and element swaps repaint at once.
        /// </summary>
        void Element_Invalidated(object sender, InvalidateNotification e)
        {
            InvalidateCanvas(true);
        }

        /// <summary>
        /// In delayed mode each call stops and restarts the timer, so the tick comes two seconds
        /// after the last call. The tick calls back in immediate mode, which stops the timer, so it
        /// fires only once per burst. An immediate call also cancels a pending tick, since its own
        /// repaint covers it.
        /// </summary>
        void InvalidateCanvas(bool withDelay)
        {
            isDirty = true;

            if (withDelay && DrawDelay)
            {
                if (timer == null)
                {
                    timer = new DispatcherTimer();
                    timer.Interval = TimeSpan.FromSeconds(2);
                    timer.Tick += (d, e) =>
                        {
                            InvalidateCanvas(false);
                        };
                }
                if (timer.IsEnabled)
                {
                    timer.Stop();
                }
                timer.Start();
                return;
            }

            if (timer != null && timer.IsEnabled)
            {
                timer.Stop();
            }

            if (IsActive)
            {
                canvas.InvalidateVisual();
            }
        }

        /// <summary>
        /// Same DPI check as the presenter: M11 of 1.25 gives dpi 120 and scale 1.25. It returns
        /// true only when it pushed a transform.
        /// </summary>
        private bool TransformForScreen(IDrawingContext context)
        {
            var src = PresentationSource.FromVisual(this);
            if (src != null)
            {
                double dpi = 96 * src.CompositionTarget.TransformToDevice.M11;

                if (dpi - 96 > 1)
                {
                    //scaled units if dpi was changed from default
                    double scale = dpi / 96;
                    context.StartTransform(AffineTransform.CreateScaleTransform(new Vector2D(scale, scale)));
                    return true;
                }
            }
            return false;
        }

        private void canvas_PaintSurface(object sender, SkiaSharp.Views.Desktop.SKPaintSurfaceEventArgs e)
        {
            try
            {
                // Drawing needs both an element and a projector, plus a non-zero control size.
                if (element != null && projector != null && this.ActualWidth > 0 && this.ActualHeight > 0)
                {
                    Vector2D rtSize = new Vector2D(canvas.ActualWidth, canvas.ActualHeight);

                    var bounds = (element as IRootDrawingElement).Bounds;

                    // Fits the bounds inside the canvas. A near-zero axis gives 0 and is left out of
                    // the fit; if both are, the scale is 1. Example: canvas
                    // 200x100 and bounds 50x50 give scaleX 4, scaleY 2, scale 2.
                    double scaleX = Math.Abs(bounds.Size.X) > 1e-9 ? rtSize.X / bounds.Size.X : 0;
                    double scaleY = Math.Abs(bounds.Size.Y) > 1e-9 ? rtSize.Y / bounds.Size.Y : 0;
                    double scale = scaleX == 0 ? scaleY : scaleY == 0 ? scaleX : Math.Min(scaleX, scaleY);
                    if (scale == 0)
                    {
                        scale = 1;
                    }

                    // The offset is in element units, because the canvas size is divided by the
                    // scale. Continuing the example: 200x100 / 2 / 2 = 50x25, minus 50x50 / 2 =
                    // 25x25, gives an offset of 25x0, which centres horizontally.
                    Vector2D offset = rtSize / scale / 2 - bounds.Size / 2;

                    e.Surface.Canvas.Clear();

                    AffineTransform elementTransform = AffineTransform.CreateTranslateTransform(offset) *
                        AffineTransform.CreateScaleTransform(new Vector2D(scale, scale));

                    if (canvasContext == null)
                    {
                        canvasContext = new Skia.SkiaDrawingContext(1);
                    }

                    canvasContext.StartDraw(e.Surface.Canvas, true);

                    var transformed = TransformForScreen(canvasContext);

                    // The element transform is pushed inside the DPI transform and popped before
                    // it, so the nesting stays balanced.
                    canvasContext.StartTransform(elementTransform);
                    // Runs on every paint after the transforms are set and just before the
                    // projector draws.
                    if (BeforeDraw != null)
                    {
                        BeforeDraw(this, EventArgs.Empty);
                    }
                    projector.Draw(element, canvasContext, null, false);
                    canvasContext.EndTransform();

                    if (transformed)
                    {
                        canvasContext.EndTransform();
                    }

                    canvasContext.EndDraw();

                    // Skipped if any step above throws, so the preview stays marked as needing a
                    // repaint.
                    isDirty = false;
                }
            }
            catch { }
        }

        public event EventHandler BeforeDraw;

        /// <summary>
        /// Defaults to false. The value is read on each InvalidateCanvas call, so a change affects
        /// the next element invalidation.
        /// </summary>
        public static readonly DependencyProperty DrawDelayProperty =
            DependencyProperty.Register("DrawDelay", typeof(bool), typeof(ElementPreview), new PropertyMetadata(false, OnDrawDelayChanged));

        public bool DrawDelay
        {
            get { return (bool)GetValue(DrawDelayProperty); }
            set { SetValue(DrawDelayProperty, value); }
        }

        static void OnDrawDelayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ElementPreview).OnDrawDelayChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        private void OnDrawDelayChanged(bool newValue, bool oldValue)
        {
           
        }

        Skia.SkiaDrawingContext canvasContext;
    }
}
