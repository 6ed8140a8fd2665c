/*
 * A templated WPF control that edits a fill through a private FillPickerModel and exposes the
 * result as the Fill dependency property. The sync runs both ways: setting Fill pushes the pattern
 * into the model, and the model's Fill notifications write back to the property. The model's
 * equality check stops the round trip once both sides hold the same instance. When the template is
 * applied, the ColorPicker and AngleSlider parts are found and their ChangingStarted and
 * ChangingCompleted events are raised again as the picker's own events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    public class FillPicker : Control
    {
        FillPickerModel model;
        public FillPicker()
        {
            // The theme style for this key supplies the template and its ColorPicker and
            // AngleSlider parts.
            DefaultStyleKey = typeof(FillPicker);

            model = new FillPickerModel();
            // The red starting fill is set before the handler below is attached, so the model
            // holds red while the Fill property keeps its null default until something changes.
            model.Fill = new SolidFill(Belrelio.Color.Red);
            model.PropertyChanged += model_PropertyChanged;
        }

        void model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Fill")
            {
                this.Fill = model.Fill;
            }
        }
        
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(object), typeof(FillPicker), new PropertyMetadata(null, OnFillChanged));

        public object Fill
        {
            get { return GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        /// <summary>
        /// Values other than null or a FillPattern fail this cast with an InvalidCastException.
        /// </summary>
        static void OnFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FillPicker).OnFillChanged((FillPattern)(e.NewValue), (FillPattern)(e.OldValue));
        }
        
        /// <summary>
        /// Overrides that skip the base call stop the model from seeing new fills.
        /// </summary>
        protected virtual void OnFillChanged(FillPattern newValue, FillPattern oldValue)
        {
            model.Fill = newValue;
        }

        public FillPickerModel Model 
        {
            get { return model; }
        }

        ColorPicker colorPicker;
        SliderX angleSlider;

        /// <summary>
        /// Handlers on the previous parts are removed before the new lookup, so applying a template
        /// again leaves no handlers on old parts. A missing or wrongly typed part comes back null
        /// and is skipped.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (colorPicker != null)
            {
                colorPicker.ChangingStarted -= colorPicker_ChangingStarted;
                colorPicker.ChangingCompleted -= colorPicker_ChangingCompleted;
            }

            if (angleSlider != null)
            {
                angleSlider.ChangingStarted -= angleSlider_ChangingStarted;
                angleSlider.ChangingCompleted -= angleSlider_ChangingCompleted;
            }

            colorPicker = GetTemplateChild("ColorPicker") as ColorPicker;
            angleSlider = GetTemplateChild("AngleSlider") as SliderX;

            if (colorPicker != null)
            {
                colorPicker.ChangingStarted += colorPicker_ChangingStarted;
                colorPicker.ChangingCompleted += colorPicker_ChangingCompleted;
            }

            if (angleSlider != null)
            {
                angleSlider.ChangingStarted += angleSlider_ChangingStarted;
                angleSlider.ChangingCompleted += angleSlider_ChangingCompleted;
            }
        }

        void angleSlider_ChangingCompleted(object sender, EventArgs e)
        {
            RaiseChangingCompleted();
        }

        void angleSlider_ChangingStarted(object sender, EventArgs e)
        {
            RaiseChangingStarted();
        }

        void colorPicker_ChangingCompleted(object sender, EventArgs e)
        {
            RaiseChangingCompleted();
        }

        void colorPicker_ChangingStarted(object sender, EventArgs e)
        {
            RaiseChangingStarted();
        }

        public event EventHandler ChangingStarted;
        public event EventHandler ChangingCompleted;

        /// <summary>
        /// Protected so derived pickers can raise the same events. Both do nothing when there are
        /// no subscribers.
        /// </summary>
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
