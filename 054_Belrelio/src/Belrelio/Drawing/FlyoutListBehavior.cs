/*
 * Drives a list inside a button's flyout. Picking an item writes it to `Value` and closes the
 * flyout. On load, the list preselects the current `Value` if it appears among the items.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.LogicalTree;
using Avalonia.Xaml.Interactivity;
using FluentAvalonia.Core;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Belrelio.Drawing
{
    public class FlyoutListBehavior : Behavior<ListBox>
    {
        public static readonly StyledProperty<object> ValueProperty =
           AvaloniaProperty.Register<FlyoutListBehavior, object>(nameof(Value), defaultBindingMode: global::Avalonia.Data.BindingMode.TwoWay);

        /// <summary>
        /// Set while `Loaded` preselects an item, so that this programmatic selection neither
        /// writes `Value` back nor hides the flyout.
        /// </summary>
        private bool changing = false;

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void OnAttached()
        {
            this.AssociatedObject.Loaded += AssociatedObject_Loaded;
            this.AssociatedObject.SelectionChanged += SelectionChanged;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.SelectionChanged -= SelectionChanged;
            this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
            base.OnDetaching();
        }

        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!changing)
            {
                if (this.AssociatedObject != null)
                {
                    if (this.AssociatedObject.SelectedItem != null)
                    {
                        this.Value = this.AssociatedObject.SelectedItem;

                        // Assumes the list's logical parent is a `Button` that owns the flyout.
                        var control = this.AssociatedObject.GetLogicalParent<Button>();

                        control.Flyout.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// The only point where `Value` is pushed into the list. Later changes to `Value` are not
        /// reflected until the list loads again.
        /// </summary>
        private void AssociatedObject_Loaded(object? sender, global::Avalonia.Interactivity.RoutedEventArgs e)
        {
            if (this.AssociatedObject != null && this.AssociatedObject.ItemsSource != null)
            {
                this.changing = true;

                if(this.AssociatedObject.ItemsSource.Cast<object>().Contains(this.Value))
                {
                    this.AssociatedObject.SelectedItem = this.Value;
                }
                else
                {
                    this.AssociatedObject.SelectedItem = null;
                }

                this.changing = false;
            }
        }
    }
}
