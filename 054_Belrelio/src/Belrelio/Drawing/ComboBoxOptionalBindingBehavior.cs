/*
 * Keeps a two-way `Value` property and a ComboBox's `SelectedItem` in step. User selection pushes
 * into `Value`, and a change of `Value` selects the matching item or clears the selection.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Xaml.Interactivity;
using FluentAvalonia.Core;
using System;
using System.Linq;

namespace Belrelio.Drawing
{
    public class ComboBoxOptionalBindingBehavior : Behavior<ComboBox>
    {
        public static readonly StyledProperty<object> ValueProperty =
            AvaloniaProperty.Register<ComboBoxOptionalBindingBehavior, object>(nameof(Value), defaultBindingMode: BindingMode.TwoWay);

        static ComboBoxOptionalBindingBehavior()
        {
            // Reacts only when `Value` changes, so a `Value` set before the `ItemsSource` is
            // filled is not applied retroactively.
            ValueProperty.Changed.AddClassHandler<ComboBoxOptionalBindingBehavior>((b, e) => b.OnValueChanged());
        }

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnAttached()
        {
            this.AssociatedObject.SelectionChanged += SelectionChanged;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.SelectionChanged -= SelectionChanged;
            base.OnDetaching();
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.AssociatedObject != null)
            {
                // A cleared selection is not pushed, so `Value` keeps its last item. This also
                // swallows the null selection caused by `OnValueChanged`.
                if (this.AssociatedObject.SelectedItem != null)
                {
                    this.Value = this.AssociatedObject.SelectedItem;
                }
            }
        }

        private void OnValueChanged()
        {
            if (this.AssociatedObject != null && this.AssociatedObject.ItemsSource != null)
            {
                // Matching uses the items' `Equals`. A value absent from the list, for example 7
                // in [1, 2, 3], clears the selection instead of adding it.
                if (this.AssociatedObject.ItemsSource.Cast<object>().Contains(this.Value))
                {
                    this.AssociatedObject.SelectedItem = this.Value;
                }
                else
                {
                    this.AssociatedObject.SelectedItem = null;
                }
            }
        }
    }
}
