/*
 * Defers updating a bound string until a TextBox loses focus, or until Enter is pressed when
 * `ApplyOnEnter` is set. Changes to the bound `Text` are still written into the box immediately.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Xaml.Interactivity;
using System;

namespace Belrelio.Drawing
{
    public class LostFocusBindingBehavior : Behavior<TextBox>
    {
        public static readonly StyledProperty<string> TextProperty =
            AvaloniaProperty.Register<LostFocusBindingBehavior, string>(nameof(Text), defaultBindingMode: BindingMode.TwoWay);


        public static readonly StyledProperty<bool> ApplyOnEnterProperty =
            AvaloniaProperty.Register<LostFocusBindingBehavior, bool>(nameof(ApplyOnEnter));

        static LostFocusBindingBehavior()
        {
            // Writing `Text` from the box raises this handler, which writes the same string back
            // into the box. A change from the source side replaces whatever is being typed.
            TextProperty.Changed.AddClassHandler<LostFocusBindingBehavior>((b, e) => b.OnBindingValueChanged());
        }

        public string Text
        {
            get => GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool ApplyOnEnter
        {
            get => GetValue(ApplyOnEnterProperty);
            set => SetValue(ApplyOnEnterProperty, value);
        }

        protected override void OnAttached()
        {
            this.AssociatedObject.LostFocus += OnLostFocus;
            this.AssociatedObject.KeyDown += OnKeyDown;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.LostFocus -= OnLostFocus;
            this.AssociatedObject.KeyDown -= OnKeyDown;
            base.OnDetaching();
        }

        /// <summary>
        /// Copies the box text unconditionally; if it equals the current `Text`, no change
        /// notification follows.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.AssociatedObject != null)
            {
                Text = this.AssociatedObject.Text;
            }
        }
        /// <summary>
        /// Registered with `KeyDown`, which does not receive events already marked handled, so an
        /// Enter that the TextBox consumes does not reach this handler.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Avalonia.Input.Key.Enter && ApplyOnEnter)
            {
                if (this.AssociatedObject != null)
                {
                    Text = this.AssociatedObject.Text;
                }
            }
        }

        private void OnBindingValueChanged()
        {
            if (this.AssociatedObject != null)
            {
                this.AssociatedObject.Text = Text;
            }
        }
    }
}
