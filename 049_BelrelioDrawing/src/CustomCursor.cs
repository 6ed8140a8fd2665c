/*
 * A control that stands in for the mouse cursor over Target. It is visible only while the pointer
 * is inside Target, and it shifts itself with a render translation so that its CenterPoint lies
 * under the pointer. Setting Target moves the mouse handlers from the old element to the new one.
 * Every enter, leave or move event records the pointer position relative to Target and calls
 * UpdateElement.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class CustomCursor : ContentControl
    {
        public CustomCursor()
        {
            DefaultStyleKey = typeof (CustomCursor);
        }

        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register("Target", typeof(FrameworkElement), typeof(CustomCursor), 
                new PropertyMetadata(OnTargetChanged));

        public FrameworkElement Target
        {
            get { return (FrameworkElement) GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }

        /// <summary>
        /// Registered with owner type CustomCursor, so d is a CustomCursor here.
        /// </summary>
        private static void OnTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var customCursor = d as CustomCursor;
            customCursor.OnTargetChanged((FrameworkElement)e.NewValue, (FrameworkElement)e.OldValue);
        }

        /// <summary>
        /// Unhooking the old target first stops a replaced element from still driving this cursor.
        /// </summary>
        protected virtual void OnTargetChanged(FrameworkElement newValue, FrameworkElement oldValue)
        {
            if(oldValue != null)
            {
                var ui = oldValue;
                ui.MouseEnter -= target_MouseEnter;
                ui.MouseLeave -= target_MouseLeave;
                ui.MouseMove -= target_MouseMove;
            }

            if(newValue != null)
            {
                var ui = newValue;
                ui.MouseEnter += target_MouseEnter;
                ui.MouseLeave += target_MouseLeave;
                ui.MouseMove += target_MouseMove;
            }
        }

        public static readonly DependencyProperty CenterPointProperty =
            DependencyProperty.Register("CenterPoint", typeof(Point), typeof(CustomCursor),
                new PropertyMetadata(OnCenterPointChanged));

        public Point CenterPoint
        {
            get { return (Point) GetValue(CenterPointProperty); }
            set { SetValue(CenterPointProperty, value); }
        }

        private static void OnCenterPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var customCursor = d as CustomCursor;
            customCursor.OnCenterPointChanged((Point)e.NewValue, (Point)e.OldValue);
        }

        /// <summary>
        /// Empty hook for subclasses. A new CenterPoint takes effect on the next mouse event over
        /// Target.
        /// </summary>
        protected virtual void OnCenterPointChanged(Point newValue, Point oldValue)
        {
        }

        bool mouseIn = false;
        Vector2D mousePos;
        Vector2D mousePosGlobal;

        void target_MouseMove(object sender, MouseEventArgs e)
        {
            mousePos = (Vector2D) e.GetPosition(Target);
            mousePosGlobal = (Vector2D)e.GetPosition(Application.Current.RootVisual);
            UpdateElement();
        }

        void target_MouseLeave(object sender, MouseEventArgs e)
        {
            mouseIn = false;
            mousePos = (Vector2D) e.GetPosition(Target);
            UpdateElement();
        }

        void target_MouseEnter(object sender, MouseEventArgs e)
        {
            mouseIn = true;
            mousePos = (Vector2D)e.GetPosition(Target);
            UpdateElement();
        }

        TranslateTransform transform;

        void UpdateElement()
        {
            // The leave handler clears mouseIn before this runs, so the cursor collapses as the
            // pointer exits Target.
            Visibility = mouseIn ? Visibility.Visible : Visibility.Collapsed;

            // The translation is created once and then only adjusted, so offsets accumulate across
            // calls.
            if(transform == null)
            {
                transform = new TranslateTransform();
                RenderTransform = transform;
            }

            // Any exception from the mapping is swallowed, and the translation stays as it was.
            try
            {
                // Nothing moves while Target has no laid-out size.
                if (Target.ActualHeight > 0 && Target.ActualWidth > 0)
                {
                    // CenterPoint is mapped into Target coordinates, including the current
                    // translation, so delta is the gap still left. Example: center at (10,10) in
                    // Target and pointer at (50,30), so the translation grows by (40,20) and the
                    // center lands under the pointer.
                    var ct = (Vector2D)TransformToVisual(Target).Transform(CenterPoint);
                    var delta = (Point)(mousePos - ct);
                    transform.X += delta.X;
                    transform.Y += delta.Y;
                }
            }
            catch
            {}
        }
    }
}
