/*
 * A templated control that keeps its Color dependency property and an inner ColorPickerModel in
 * step: model changes are written to Color, and Color changes are pushed back to the model. Both
 * start as white, so they agree from construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Belrelio.Drawing
{
    public class ColorPicker : Control
    {
        private ColorPickerModel model;
        public ColorPicker()
        {
            // Makes the control look up its default template by the ColorPicker type.
            DefaultStyleKey = typeof(ColorPicker);
            model = new ColorPickerModel() { Color = Colors.White };
            model.PropertyChanged += model_PropertyChanged;
        }
        private void model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Color")
            {
                Color = model.Color;
            }
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }
        /// <summary>
        /// This runs only when the dependency property value actually changes. That stops the
        /// model-to-Color-to-model round trip once the same color comes back.
        /// </summary>
        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPicker colorPicker = d as ColorPicker;
            colorPicker.OnColorChanged((Color)e.NewValue, (Color)e.OldValue);
        }
        protected virtual void OnColorChanged(Color newValue, Color oldValue)
        {
            model.Color = newValue;
        }

        public ColorPickerModel Model
        {
            get
            {
                return model;
            }
        }

        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(ColorPicker), new PropertyMetadata(Colors.White, OnColorChanged));
    }
}
