/*
 * Connects an IDrawingControl to an Avalonia view. Pointer events from hitLayer become MouseData
 * and go to the control as PointerDown, PointerMove and PointerUp, while the control's Invalidated
 * event triggers a repaint of the Skia canvas. The shared _isPressed flag ties the handlers
 * together: only a primary-pointer press starts a gesture, and moves are forwarded only while it
 * is set. Every render first sends the current size to the control and then draws through one
 * reused SkiaDrawingContext. Assigning a different control ends any open gesture, moves the
 * subscription and repaints.
 */
using Belrelio;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using System;

namespace Belrelio.Drawing
{
    public partial class DrawingControlPresenter : UserControl
    {
        private IDrawingControl _control;
        /// <summary>
        /// True from a forwarded PointerDown until the matching PointerUp, so a second press
        /// without a release is ignored.
        /// </summary>
        private bool _isPressed=false;

        public static readonly DirectProperty<DrawingControlPresenter, IDrawingControl> DrawingControlProperty =
                            AvaloniaProperty.RegisterDirect<DrawingControlPresenter, IDrawingControl>(
                                nameof(DrawingControl),
                                o => o.DrawingControl,
                                (o, v) => o.DrawingControl = v);

        private Skia.SkiaDrawingContext _drawingContext = new Skia.SkiaDrawingContext();

        public DrawingControlPresenter()
        {
            this.InitializeComponent();

            hitLayer.PointerPressed += HitLayer_PointerPressed;
            hitLayer.PointerReleased += HitLayer_PointerReleased;
            hitLayer.PointerMoved += HitLayer_PointerMoved;
            hitLayer.PointerCaptureLost += HitLayer_PointerCaptureLost;

            canvas.RenderSkia += canvas_Draw;
        }

        public IDrawingControl DrawingControl
        {
            get => _control;
            set 
            {
                // Saved first because SetAndRaise overwrites _control, and the old instance is
                // still needed to detach the handler.
                var prevValue = _control;
                if (SetAndRaise(DrawingControlProperty, ref _control, value))
                {
                    // Clears the pressed state so moves from a gesture begun before the swap are
                    // not forwarded.
                    PointerEnd();

                    Unsubscribe(prevValue);
                    UpdateBounds();
                    Subscribe(value);

                    InvalidateSkiaCanvas();
                }
            }
        }

        private void UpdateBounds()
        {
            if (_control != null)
            {
                // Bounds are local: the origin is 0,0 and the size is this control's current width
                // and height.
                _control.SetBounds(new Rectangle2D(0, 0, Bounds.Width, Bounds.Height));
            }
        }

        private void Unsubscribe(IDrawingControl control)
        {
            if (control!=null)
            {
                control.Invalidated-=Control_Invalidated;
            }
        }
        private void Subscribe(IDrawingControl control)
        {
            if (control != null)
            {
                control.Invalidated += Control_Invalidated;
            }
        }
       
        private void Control_Invalidated(object? sender, EventArgs e)
        {
            InvalidateSkiaCanvas();
        }
        private void InvalidateSkiaCanvas()
        {
            canvas.InvalidateCanvas();
        }

        private void HitLayer_PointerPressed(object? sender, Avalonia.Input.PointerPressedEventArgs e)
        {
            if (_control != null && !_isPressed)
            {
                // Only the primary pointer starts a gesture; other pointers are ignored.
                if (e.GetCurrentPoint(canvas).Pointer.IsPrimary)
                {
                    _control.PointerDown(InputHelper.GetMouseData(e, canvas));
                    _isPressed = true;
                }
            }
        }

        private void HitLayer_PointerMoved(object? sender, Avalonia.Input.PointerEventArgs e)
        {
            if (_control != null && _isPressed)
            {
                if (e.GetCurrentPoint(canvas).Pointer.IsPrimary)
                {
                    _control.PointerMove(InputHelper.GetMouseData(e, canvas));
                }
            }
        }

        private void HitLayer_PointerReleased(object? sender, Avalonia.Input.PointerReleasedEventArgs e)
        {
            if(_control!=null)
            {
                PointerEnd(e);
            }
        }

        /// <summary>
        /// Losing capture, for example to another element, would otherwise leave _isPressed stuck
        /// true and keep forwarding moves.
        /// </summary>
        private void HitLayer_PointerCaptureLost(object? sender, Avalonia.Input.PointerCaptureLostEventArgs e)
        {
            PointerEnd();
        }

        private void PointerEnd(Avalonia.Input.PointerReleasedEventArgs e)
        {
            if (_control != null && _isPressed)
            {
                if (e.GetCurrentPoint(canvas).Pointer.IsPrimary)
                {
                    _control.PointerUp(InputHelper.GetMouseData(e, canvas));
                    _isPressed = false;
                }
            }
        }

        private void PointerEnd()
        {
            if (_control != null && _isPressed)
            {
                // No event args exist on this path, so PointerUp receives a MouseData at
                // Vector2D.Empty.
                _control.PointerUp(new MouseData(Vector2D.Empty));
                _isPressed = false;
            }
        }
        private void canvas_Draw(SkiaSharp.SKCanvas cs)
        {
            try
            {
                if (_control != null)
                {
                    // Sent on every draw because this class has no size-change handler.
                    UpdateBounds();

                    _drawingContext.StartDraw(cs);
                    _control.Draw(_drawingContext);
                }
            }catch { }
        }
    }
}
