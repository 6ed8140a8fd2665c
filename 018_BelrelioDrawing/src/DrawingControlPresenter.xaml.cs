/*
 * Hosts an IDrawingControl inside a WPF user control, passing it left-button mouse gestures from
 * hitTestLayer and drawing it onto a Skia canvas. Setting DrawingControl ends any gesture in
 * progress, moves the Invalidated subscription from the old control to the new one, sizes the new
 * control to the presenter and requests a repaint. The control's Invalidated event is handled only
 * between Loaded and Unloaded; each raise asks the canvas to repaint. On paint,
 * canvas_PaintSurface clears the surface, adds a DPI scale when needed, lets the control draw
 * through a reused SkiaDrawingContext, then closes transforms and the draw in reverse order.
 */
using SkiaSharp;
using SkiaSharp.Views.WPF;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belrelio.Drawing
{
    public partial class DrawingControlPresenter : UserControl
    {
        /// <summary>
        /// Backing store for DrawingControl; every change runs OnDrawingControlChanged, which keeps
        /// the cached control field and the event subscription in step.
        /// </summary>
        public static readonly DependencyProperty DrawingControlProperty =
            DependencyProperty.Register("DrawingControl", typeof(IDrawingControl), typeof(DrawingControlPresenter), new PropertyMetadata(null, OnDrawingControlChanged));

        public IDrawingControl DrawingControl
        {
            get { return (IDrawingControl)GetValue(DrawingControlProperty); }
            set { SetValue(DrawingControlProperty, value); }
        }

        static void OnDrawingControlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DrawingControlPresenter).OnDrawingControlChanged((IDrawingControl)e.NewValue, (IDrawingControl)e.OldValue);
        }

        /// <summary>
        /// The order matters: PointerEnd runs first so the outgoing control gets a PointerUp for an
        /// unfinished drag, and Unsubscribe must run before the field is overwritten because it
        /// detaches from whatever the field holds. Subscribing only when loaded avoids a second
        /// handler, since the Loaded handler subscribes too.
        /// </summary>
        void OnDrawingControlChanged(IDrawingControl newValue, IDrawingControl oldValue)
        {
            PointerEnd();

            if (isLoaded)
            {
                Unsubscribe();
            }

            this.control = newValue;
            UpdateBounds();
            if (isLoaded)
            {
                Subscribe();
            }
            InvalidateCanvas();
        }

        /// <summary>
        /// Cached copy of DrawingControl, read by the mouse, bounds and paint code, and used by
        /// Unsubscribe to reach the control being replaced.
        /// </summary>
        IDrawingControl control;

        /// <summary>
        /// True between Loaded and Unloaded, the only period in which the Invalidated handler
        /// should be attached.
        /// </summary>
        bool isLoaded = false;

        /// <summary>
        /// Set by an accepted left-button press and cleared by the matching release or PointerEnd,
        /// so the control only sees moves and ups that follow a down.
        /// </summary>
        bool isPressed = false;

        public DrawingControlPresenter()
        {
            InitializeComponent();
            hitTestLayer.MouseLeftButtonUp += HitTestLayer_MouseLeftButtonUp;
            hitTestLayer.MouseLeftButtonDown += HitTestLayer_MouseLeftButtonDown;
            hitTestLayer.MouseMove += HitTestLayer_MouseMove;
            Loaded += (d, e) =>
            {
                isLoaded = true;
                Subscribe();
                InvalidateCanvas();
            };
            // Ends a pending press before detaching, so an unload in the middle of a drag still
            // sends the control a PointerUp.
            Unloaded += (d, e) =>
            {
                PointerEnd();
                isLoaded = false;
                Unsubscribe();
            };

            SizeChanged += (d, e) =>
                {
                    UpdateBounds();
                    InvalidateCanvas();
                };
        }

        void viewService_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
           
        }

        /// <summary>
        /// The control's bounds always start at the origin and span the presenter's current actual
        /// size; with no control this does nothing.
        /// </summary>
        void UpdateBounds()
        {
            if (control != null)
            {
                control.SetBounds(new Rectangle2D(0, 0, ActualWidth, ActualHeight));
            }
        }

        void Unsubscribe()
        {
            if (control != null)
            {
                control.Invalidated -= Control_Invalidated;
            }
        }

        void Subscribe()
        {
            if (control != null)
            {
                control.Invalidated += Control_Invalidated;
            }
        }

        void Control_Invalidated(object sender, EventArgs e)
        {
            InvalidateCanvas();
        }

        void Element_Invalidated(object sender, InvalidateNotification e)
        {
            InvalidateCanvas();
        }

        void InvalidateCanvas()
        {
            canvas.InvalidateVisual();
        }

        /// <summary>
        /// A second press while already pressed is ignored. Capturing the mouse keeps move and up
        /// events coming to the layer after the pointer leaves it, and positions are taken relative
        /// to hitTestLayer.
        /// </summary>
        void HitTestLayer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (control != null && !isPressed)
            {
                UIElement el = sender as UIElement;
                if (el != null)
                {
                    el.CaptureMouse();
                }
                control.PointerDown(MouseHelper.GetMouseData(e, hitTestLayer));

                isPressed = true;
            }
        }

        /// <summary>
        /// Moves with no press in progress are not forwarded, so hovering sends the control
        /// nothing.
        /// </summary>
        void HitTestLayer_MouseMove(object sender, MouseEventArgs e)
        {
            if (control != null && isPressed)
            {
                control.PointerMove(MouseHelper.GetMouseData(e, hitTestLayer));
            }
        }

        /// <summary>
        /// Releases the capture taken on press before reporting the up; an up without a prior
        /// accepted down is ignored.
        /// </summary>
        void HitTestLayer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (control != null && isPressed)
            {
                UIElement el = sender as UIElement;
                if (el != null)
                {
                    el.ReleaseMouseCapture();
                }
                control.PointerUp(MouseHelper.GetMouseData(e, hitTestLayer));
                isPressed = false;
            }
        }

        /// <summary>
        /// Sends a synthetic PointerUp with an empty position and pointer type None, used when the
        /// control changes or the presenter unloads mid-gesture.
        /// </summary>
        void PointerEnd()
        {
            if (control != null && isPressed)
            {
                control.PointerUp(new MouseData(Vector2D.Empty, false, false, false, MousePointerType.None, false, 0));
                isPressed = false;
            }
        }

        /// <summary>
        /// TransformToDevice.M11 is device pixels per unit, so 150% scaling gives M11 1.5, dpi 144
        /// and scale 1.5. At 96 dpi, or within one dpi above it, no transform is pushed. The return
        /// value tells the caller whether it must pop a transform.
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
                // Nothing is drawn with no control or a zero-sized presenter. Bounds are refreshed
                // here so the control draws against the current size.
                if (control != null && this.ActualWidth > 0 && this.ActualHeight > 0)
                {
                    UpdateBounds();
                    e.Surface.Canvas.Clear();

                    // Created on the first paint and reused for all later ones.
                    if (canvasContext == null)
                    {
                        canvasContext = new Skia.SkiaDrawingContext(1);
                    }

                    canvasContext.StartDraw(e.Surface.Canvas, true);

                    var transformed = TransformForScreen(canvasContext);
                    control.Draw(canvasContext);

                    // Pops the DPI transform only if one was pushed, keeping start and end calls
                    // balanced before EndDraw.
                    if (transformed)
                    {
                        canvasContext.EndTransform();
                    }

                    canvasContext.EndDraw();
                }
            }
            catch { }
        }

        Skia.SkiaDrawingContext canvasContext;
    }
}
