using System.Collections;
using Avalonia;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Picks one value out of ItemsSource; Value binds two-way. Its look is the ListPicker style of
    /// ListPicker.axaml (a drop-down list of the items drawn with ItemTemplate).
    /// </summary>
    public class ListPicker : TemplatedControl
    {
        public static readonly StyledProperty<IEnumerable> ItemsSourceProperty =
            AvaloniaProperty.Register<ListPicker, IEnumerable>(nameof(ItemsSource));

        public static readonly StyledProperty<IDataTemplate> ItemTemplateProperty =
            AvaloniaProperty.Register<ListPicker, IDataTemplate>(nameof(ItemTemplate));

        public static readonly StyledProperty<object> ValueProperty =
            AvaloniaProperty.Register<ListPicker, object>(nameof(Value), defaultBindingMode: BindingMode.TwoWay);

        public IEnumerable ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public IDataTemplate ItemTemplate
        {
            get => GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
    }
}
