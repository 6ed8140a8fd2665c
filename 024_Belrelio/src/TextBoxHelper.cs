/*
 * Defines two attached boolean properties for text inputs. Setting UpdateSourceOnEnter to true
 * subscribes a KeyUp handler that pushes the Text or Password binding to its source when plain
 * Enter is released. SelectAllOnFocus subscribes a GotFocus handler that selects all content.
 * Setting either property back to false removes its handler, and the handlers are static, so no
 * per-element state is kept.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Belrelio
{
    public class TextBoxHelper
    {
        public static bool GetUpdateSourceOnEnter(DependencyObject obj)
        {
            return (bool)obj.GetValue(UpdateSourceOnEnterProperty);
        }

        public static void SetUpdateSourceOnEnter(DependencyObject obj, bool value)
        {
            obj.SetValue(UpdateSourceOnEnterProperty, value);
        }

        /// <summary>
        /// The change callback attaches to any UIElement, but the handler acts only on TextBox and
        /// PasswordBox senders.
        /// </summary>
        public static readonly DependencyProperty UpdateSourceOnEnterProperty =
            DependencyProperty.RegisterAttached("UpdateSourceOnEnter", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(OnUpdateSourceOnEnterChanged));

        private static void OnUpdateSourceOnEnterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;

            if (element != null)
            {
                // Setting true twice without a false in between raises no change callback, so the
                // handler is added only once per element.
                if ((bool)e.NewValue)
                    element.KeyUp += OnTextBoxKeyUp;
                else
                    element.KeyUp -= OnTextBoxKeyUp;
            }
        }

        private static void OnTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            // Enter with Shift, Ctrl or any other modifier is ignored, so those combinations never
            // push the binding.
            if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.None)
            {
                var textBox = sender as TextBox;
                if (textBox != null)
                {
                    // A multi-line wrapping box keeps Enter as a line break: the key is marked
                    // handled and the binding is left alone.
                    if (textBox.AcceptsReturn && textBox.TextWrapping == TextWrapping.Wrap)
                    {
                        e.Handled = true;
                        return;
                    }

                    var binding = textBox.GetBindingExpression(TextBox.TextProperty);

                    // Only an existing Text binding is updated, and a box without one is left as
                    // is.
                    if (null != binding)
                        binding.UpdateSource();
                }
                else
                {
                    var box = sender as PasswordBox;
                    if (box != null)
                    {
                        var binding = box.GetBindingExpression(PasswordBox.PasswordProperty);

                        if (null != binding)
                            binding.UpdateSource();
                    }
                }
            }
        }

        public static bool GetSelectAllOnFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(SelectAllOnFocusProperty);
        }

        public static void SetSelectAllOnFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(SelectAllOnFocusProperty, value);
        }

        public static readonly DependencyProperty SelectAllOnFocusProperty =
            DependencyProperty.RegisterAttached("SelectAllOnFocus", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(OnSelectAllOnFocusChanged));

        private static void OnSelectAllOnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;

            if (element != null)
            {
                if ((bool)e.NewValue)
                    element.GotFocus += OnTextGotFocus;
                else
                    element.GotFocus -= OnTextGotFocus;
            }
        }

        private static void OnTextGotFocus (object sender, RoutedEventArgs e)
        {
            // PasswordBox is checked separately because it is not a TextBox.
            var textBox = sender as TextBox;
            if (textBox != null)
                textBox.SelectAll();
            else
            {
                var box = sender as PasswordBox;
                if (box != null)
                    box.SelectAll();
            }
        }
    }
}
