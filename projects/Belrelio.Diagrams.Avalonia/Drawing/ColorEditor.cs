using Avalonia;
using Avalonia.Controls;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Edits one colour of the model with Avalonia's colour view; each edit of the colour view is
    /// one operation of the model's change tracker, so it undoes in one step.
    /// </summary>
    public class ColorEditor : UserControl
    {
        public static readonly StyledProperty<Color> ColorProperty =
            AvaloniaProperty.Register<ColorEditor, Color>(nameof(Color), defaultBindingMode: Avalonia.Data.BindingMode.TwoWay);

        public static readonly StyledProperty<ChangeTracker> ChangeTrackerProperty =
            AvaloniaProperty.Register<ColorEditor, ChangeTracker>(nameof(ChangeTracker));

        private readonly ColorView colorView = new ColorView();
        private bool updating;

        public ColorEditor()
        {
            Content = colorView;
            // Ignored while OnPropertyChanged pushes Color into the colour view. Otherwise that
            // push would start a second tracked operation.
            colorView.ColorChanged += (s, e) =>
            {
                if (!updating)
                {
                    // The bracket makes the model changes caused by setting Color one undo step.
                    // Without a tracker the colour is still set.
                    ChangeTracker?.BeginOperation();
                    Color = e.NewColor.FromXamlColor();
                    ChangeTracker?.EndOperation();
                }
            };
        }

        public Color Color
        {
            get => GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public ChangeTracker ChangeTracker
        {
            get => GetValue(ChangeTrackerProperty);
            set => SetValue(ChangeTrackerProperty, value);
        }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == ColorProperty)
            {
                // The flag stays set only for the assignment that raises ColorChanged.
                updating = true;
                colorView.Color = Color.AsXamlColor();
                updating = false;
            }
        }
    }
}
