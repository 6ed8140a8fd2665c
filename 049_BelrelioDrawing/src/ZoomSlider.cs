/*
 * A templated control that links a Zoom dependency property to a Slider template part on a
 * logarithmic scale, so equal slider steps multiply the scale by equal factors. MinimumScale and
 * MaximumScale set the slider range, 0.1 to 10 by default. Changes flow in both directions, and
 * the internalChange flag stops each direction from echoing back into the other.
 */
namespace Belrelio.Drawing
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    [TemplatePart(Name = "Slider", Type = typeof(Slider))]
    public class ZoomSlider : Control
    {
        /// <summary>
        /// The default of 0.1 maps to a slider minimum of ln 0.1 ≈ -2.303, and the default maximum
        /// of 10 maps to ≈ 2.303.
        /// </summary>
        public static readonly DependencyProperty MinimumScaleProperty =
            DependencyProperty.Register(
                "MinimumScale", typeof(double), typeof(ZoomSlider), new PropertyMetadata((0.1), OnMinimumScaleChanged));

        public static readonly DependencyProperty MaximumScaleProperty =
            DependencyProperty.Register(
                "MaximumScale", typeof(double), typeof(ZoomSlider), new PropertyMetadata(10.0, OnMaximumScaleChanged));

        public static readonly DependencyProperty ZoomProperty =
            DependencyProperty.Register(
                "Zoom", typeof(Zoom), typeof(ZoomSlider), new PropertyMetadata(OnZoomChanged));

        private const string SliderName = "Slider";

        private bool internalChange;

        private Slider slider;

        public ZoomSlider()
        {
            this.DefaultStyleKey = typeof(ZoomSlider);
        }

        public double MinimumScale
        {
            get { return (double)this.GetValue(MinimumScaleProperty); }
            set { this.SetValue(MinimumScaleProperty, value); }
        }

        private static void OnMinimumScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The static callback forwards to the virtual instance method, so subclasses can react
            // to the change.
            var c = d as ZoomSlider;
            c.OnMinimumScaleChanged((double)e.NewValue, (double)e.OldValue);
        }

        protected virtual void OnMinimumScaleChanged(double newValue, double oldValue)
        {
            this.UpdateSliderSettings();
        }

        public double MaximumScale
        {
            get { return (double)this.GetValue(MaximumScaleProperty); }
            set { this.SetValue(MaximumScaleProperty, value); }
        }

        private static void OnMaximumScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = d as ZoomSlider;
            c.OnMaximumScaleChanged((double)e.NewValue, (double)e.OldValue);
        }

        protected virtual void OnMaximumScaleChanged(double newValue, double oldValue)
        {
            this.UpdateSliderSettings();
        }

        public Zoom Zoom
        {
            get { return (Zoom)this.GetValue(ZoomProperty); }
            set { this.SetValue(ZoomProperty, value); }
        }

        private static void OnZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = d as ZoomSlider;
            c.OnZoomChanged((Zoom)e.NewValue, (Zoom)e.OldValue);
        }

        protected virtual void OnZoomChanged(Zoom newValue, Zoom oldValue)
        {
            this.UpdateZoom();
        }

        private void UpdateZoom()
        {
            // This is skipped while the slider handler is setting Zoom, so a snapped value is not
            // pushed back onto the slider.
            if (!this.internalChange)
            {
                this.internalChange = true;
                if (this.slider != null)
                {
                    Zoom newZoom = this.Zoom;
                    // The logarithm is undefined at zero or below, so a non-positive scale leaves
                    // the slider where it is.
                    if (newZoom.Scale > 0)
                    {
                        // For example, a scale of 2 places the slider at ln 2 ≈ 0.693.
                        this.slider.Value = Math.Log(this.Zoom.Scale);
                    }
                }

                this.internalChange = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without the named part leaves slider null, and every slider update is
            // then skipped.
            this.slider = this.GetTemplateChild(SliderName) as Slider;
            if (this.slider != null)
            {
                this.slider.ValueChanged += this.slider_ValueChanged;
            }

            // The range is applied before the value so that the slider does not clamp the new
            // value to the old range.
            this.UpdateSliderSettings();
            this.UpdateZoom();
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!this.internalChange)
            {
                this.internalChange = true;
                // Exp reverses the logarithmic mapping. Results within 0.05 of 1 snap to exactly
                // 1; for example, a slider value of 0.04 gives about 1.041, which becomes 1.
                double newZoom = Math.Exp(this.slider.Value);
                if (Math.Abs(newZoom - 1) < 0.05)
                {
                    newZoom = 1;
                }

                this.Zoom = new Zoom(newZoom);
                this.internalChange = false;
            }
        }

        private void UpdateSliderSettings()
        {
            if (this.slider != null)
            {
                this.slider.Minimum = Math.Log(this.MinimumScale);
                this.slider.Maximum = Math.Log(this.MaximumScale);
                // One small step is one unit in log space, which multiplies or divides the scale
                // by e (about 2.718).
                this.slider.SmallChange = 1;
            }
        }
    }
}
