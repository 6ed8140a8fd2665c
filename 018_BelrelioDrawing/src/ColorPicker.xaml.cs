/*
 * Hosts a WPF color picker whose Color dependency property is kept in step with a ColorPickerModel
 * that does the RGB and HSV work. A change to Color is pushed into the model as a Belrelio.Color.
 * A model "Color" change is pushed back through the Color property, and the model's equality check
 * ends this round trip. When a template is applied, the control finds two ColorPlane parts and
 * four SliderX parts by name. It forwards their ChangingStarted and ChangingCompleted events as
 * its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Belrelio.Drawing
{
    using Color = System.Windows.Media.Color;

    public class ColorPicker : Control
    {
        /// <summary>
        /// Defaults to Colors.White, which matches the white the constructor gives the model, so
        /// both start in agreement without a change callback.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
    "Color", // 名字
    typeof(Color), // 依赖属性类型
    typeof(ColorPicker), // 定义依赖属性的类的类型
    new PropertyMetadata(
        Colors.White,
        //defaultValue 依赖属性的默认值
        //propertyChangedCallback 当属性的值有改变时，该方法会被调用以执行属性改变时对应的操作
        new PropertyChangedCallback(OnColorChanged)
        ));

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// WPF calls this static callback after Color changes; it passes the new and old values to
        /// the instance overload.
        /// </summary>
        static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ColorPicker).OnColorChanged((Color)e.NewValue, (Color)e.OldValue);
        }

        /// <summary>
        /// The model ignores a value equal to its current Color, so the echo that comes back from
        /// model_PropertyChanged stops here.
        /// </summary>
        protected virtual void OnColorChanged(Color newValue, Color oldValue)
        {
            model.Color = newValue.FromXamlColor();
        }

        /// <summary>
        /// Assigned once in the constructor and never replaced, so Model returns the same instance
        /// for the control's lifetime.
        /// </summary>
        ColorPickerModel model;

        public ColorPickerModel Model
        {
            get
            {
                return model;
            }
        }

        public event EventHandler ChangingStarted;
        public event EventHandler ChangingCompleted;

        public ColorPicker()
        {
            this.DefaultStyleKey = typeof(ColorPicker);
            model = new ColorPickerModel();
            // Set before the handler is attached, so this first value sends nothing back into the
            // Color property.
            model.Color = Belrelio.Color.White;
            model.PropertyChanged += model_PropertyChanged;
        }

        /// <summary>
        /// Only the model's "Color" notification is mirrored; the "Hue", "Red" and other
        /// notifications raised with it are ignored here.
        /// </summary>
        void model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Color")
            {
                Color = model.Color.AsXamlColor();
            }
        }

        /// <summary>
        /// These template parts are kept so their handlers can be detached when a new template
        /// replaces them.
        /// </summary>
        ColorPlane colorPlane1;
        ColorPlane colorPlane2;
        SliderX slider1;
        SliderX slider2;
        SliderX slider3;
        SliderX slider4;

        /// <summary>
        /// Detaches from the previous parts first, then looks them up again by name; without the
        /// first step, parts from an earlier template would stay subscribed. A part that is missing
        /// or of another type comes back null and is skipped.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (colorPlane1 != null)
            {
                colorPlane1.ChangingStarted -= colorPlane_ChangingStarted;
                colorPlane1.ChangingCompleted -= colorPlane_ChangingCompleted;
            }

            if (colorPlane2 != null)
            {
                colorPlane2.ChangingStarted -= colorPlane_ChangingStarted;
                colorPlane2.ChangingCompleted -= colorPlane_ChangingCompleted;
            }

            if (slider1 != null)
            {
                slider1.ChangingStarted -= colorPlane_ChangingStarted;
                slider1.ChangingCompleted -= colorPlane_ChangingCompleted;
            }

            if (slider2 != null)
            {
                slider2.ChangingStarted -= colorPlane_ChangingStarted;
                slider2.ChangingCompleted -= colorPlane_ChangingCompleted;
            }

            if (slider3 != null)
            {
                slider3.ChangingStarted -= colorPlane_ChangingStarted;
                slider3.ChangingCompleted -= colorPlane_ChangingCompleted;
            }

            if (slider4 != null)
            {
                slider4.ChangingStarted -= colorPlane_ChangingStarted;
                slider4.ChangingCompleted -= colorPlane_ChangingCompleted;
            }

            colorPlane1 = GetTemplateChild("ColorPlane1") as ColorPlane;
            colorPlane2 = GetTemplateChild("ColorPlane2") as ColorPlane;

            slider1 = GetTemplateChild("slider1") as SliderX;
            slider2 = GetTemplateChild("slider2") as SliderX;
            slider3 = GetTemplateChild("slider3") as SliderX;
            slider4 = GetTemplateChild("slider4") as SliderX;

            if (colorPlane1 != null)
            {
                colorPlane1.ChangingStarted += colorPlane_ChangingStarted;
                colorPlane1.ChangingCompleted += colorPlane_ChangingCompleted;
            }

            if (colorPlane2 != null)
            {
                colorPlane2.ChangingStarted += colorPlane_ChangingStarted;
                colorPlane2.ChangingCompleted += colorPlane_ChangingCompleted;
            }

            if (slider1 != null)
            {
                slider1.ChangingStarted += colorPlane_ChangingStarted;
                slider1.ChangingCompleted += colorPlane_ChangingCompleted;
            }

            if (slider2 != null)
            {
                slider2.ChangingStarted += colorPlane_ChangingStarted;
                slider2.ChangingCompleted += colorPlane_ChangingCompleted;
            }

            if (slider3 != null)
            {
                slider3.ChangingStarted += colorPlane_ChangingStarted;
                slider3.ChangingCompleted += colorPlane_ChangingCompleted;
            }

            if (slider4 != null)
            {
                slider4.ChangingStarted += colorPlane_ChangingStarted;
                slider4.ChangingCompleted += colorPlane_ChangingCompleted;
            }
        }

        /// <summary>
        /// All six parts share these two handlers, so a drag on any of them is reported by the
        /// picker, with the picker as sender in place of the part.
        /// </summary>
        void colorPlane_ChangingCompleted(object sender, EventArgs e)
        {
            RaiseChangingCompleted();
        }

        void colorPlane_ChangingStarted(object sender, EventArgs e)
        {
            RaiseChangingStarted();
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
