/*
 * Provides a picking surface: a pointer template part is positioned from XValue and YValue, each a
 * fraction from 0 to 1, and mouse drags write those fractions back. XValue runs from left to right
 * and YValue from bottom to top, so a YValue of 1 is the top edge. With SupportY false, the
 * pointer stays vertically centred and drags change only XValue. Any change of value, size,
 * SupportY or template calls UpdatePosition, and ChangingStarted and ChangingCompleted bracket
 * each mouse drag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    [TemplatePart(Name = PointerName, Type = typeof(FrameworkElement))]
    public class ColorPlane : Control
    {
        /// <summary>
        /// ColorLine and ColorOverlay are stored for the control template; nothing in this class
        /// reads them.
        /// </summary>
        public static readonly DependencyProperty ColorLineProperty = DependencyProperty.Register(
            "ColorLine",
            typeof(Brush),
            typeof(ColorPlane),
            new PropertyMetadata(null)
            );

        public static readonly DependencyProperty ColorOverlayProperty = DependencyProperty.Register(
            "ColorOverlay",
            typeof(Brush),
            typeof(ColorPlane),
            new PropertyMetadata(null)
            );

        /// <summary>
        /// Mouse input keeps this between 0 and 1; values set from code are not clamped, so they
        /// can place the pointer outside the surface.
        /// </summary>
        public static readonly DependencyProperty XValueProperty = DependencyProperty.Register(
            "XValue",
            typeof(double),
            typeof(ColorPlane),
            new PropertyMetadata(0.0, OnXValueChanged)
            );

        public static readonly DependencyProperty YValueProperty = DependencyProperty.Register(
            "YValue",
            typeof(double),
            typeof(ColorPlane),
            new PropertyMetadata(0.0, OnYValueChanged)
            );

        public static readonly DependencyProperty SupportYProperty = DependencyProperty.Register(
            "SupportY",
            typeof(bool),
            typeof(ColorPlane),
            new PropertyMetadata(true, OnSupportYChanged)
            );

        public ColorPlane()
        {
            this.DefaultStyleKey = typeof(ColorPlane);

            // The pointer position depends on ActualWidth and ActualHeight, so a resize moves it
            // to keep the same fractions.
            SizeChanged += (d, e) =>
            {
                UpdatePosition();
            };
        }

        public Brush ColorLine
        {
            get { return (Brush)GetValue(ColorLineProperty); }
            set { SetValue(ColorLineProperty, value); }
        }

        public Brush ColorOverlay
        {
            get { return (Brush)GetValue(ColorOverlayProperty); }
            set { SetValue(ColorOverlayProperty, value); }
        }

        public double XValue
        {
            get { return (double)GetValue(XValueProperty); }
            set { SetValue(XValueProperty, value); }
        }

        static void OnXValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ColorPlane).OnXValueChanged((double)e.NewValue, (double)e.OldValue);
        }

        protected virtual void OnXValueChanged(double newValue, double oldValue)
        {
            UpdatePosition();
        }

        public double YValue
        {
            get { return (double)GetValue(YValueProperty); }
            set { SetValue(YValueProperty, value); }
        }

        static void OnYValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ColorPlane).OnYValueChanged((double)e.NewValue, (double)e.OldValue);
        }

        protected virtual void OnYValueChanged(double newValue, double oldValue)
        {
            UpdatePosition();
        }

        public bool SupportY
        {
            get { return (bool)GetValue(SupportYProperty); }
            set { SetValue(SupportYProperty, value); }
        }

        static void OnSupportYChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ColorPlane).OnSupportYChanged((bool)e.NewValue, (bool)e.OldValue);
        }

        protected virtual void OnSupportYChanged(bool newValue, bool oldValue)
        {
            UpdatePosition();
        }

        /// <summary>
        /// The template must give the pointer element this name; if it does not, UpdatePosition
        /// does nothing.
        /// </summary>
        private const string PointerName = "Pointer";

        private FrameworkElement Pointer;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Pointer = GetTemplateChild(PointerName) as FrameworkElement;
            UpdatePosition();
        }

        /// <summary>
        /// Centres the pointer on the fraction point by subtracting half its size. For example,
        /// width 200, XValue 0.25 and a pointer 10 wide give a left of 45; height 100, YValue 0.8
        /// and a pointer 10 high give a top of 15.
        /// </summary>
        private void UpdatePosition()
        {
            if (Pointer != null)
            {
                Canvas.SetLeft(Pointer, ActualWidth * XValue - Pointer.ActualWidth / 2);
                if (SupportY)
                {
                    Canvas.SetTop(Pointer, ActualHeight * (1 - YValue) - Pointer.ActualHeight / 2);
                }
                else
                {
                    Canvas.SetTop(Pointer, ActualHeight * 0.5 - Pointer.ActualHeight / 2);
                }
            }
        }

        bool isMouseDown;

        /// <summary>
        /// Turns the mouse position into fractions clamped to 0..1, with Y flipped: a point 20 down
        /// a plane 100 high gives YValue 0.8, and a point past the right edge gives XValue 1.
        /// </summary>
        private void UpdateValues(MouseEventArgs e)
        {
            var position = e.GetPosition(this);
            XValue = Math.Max(0, Math.Min(1, position.X / ActualWidth));
            if (SupportY)
            {
                YValue = 1 - Math.Max(0, Math.Min(1, position.Y / ActualHeight));
            }
        }

        public event EventHandler ChangingStarted;
        public event EventHandler ChangingCompleted;

        /// <summary>
        /// ChangingStarted is raised before the first value update; capturing the mouse keeps moves
        /// and the release coming here even when the pointer is dragged off the control.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseChangingStarted();

            isMouseDown = true;
            UpdateValues(e);
            this.CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// Ends the drag by clearing the flag and releasing capture, then raises ChangingCompleted.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            isMouseDown = false;
            this.ReleaseMouseCapture();

            RaiseChangingCompleted();

            e.Handled = true;
        }

        /// <summary>
        /// Moves count only while the flag set by a left press on this control is on.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isMouseDown)
            {
                UpdateValues(e);
                e.Handled = true;
            }
        }

        protected void RaiseChangingStarted()
        {
            if (ChangingStarted != null)
            {
                ChangingStarted(this, EventArgs.Empty);
            }
        }

        protected void RaiseChangingCompleted()
        {
            if (ChangingCompleted != null)
            {
                ChangingCompleted(this, EventArgs.Empty);
            }
        }
    }
}
