/*
 * Builds the page-properties editor entirely in code as a scrolling stack of four expanders: page,
 * paper, margins, and snap and grid. Every binding except the name box's resolves against the
 * pane's inherited DataContext. That context must expose Strings for localized text, Model for the
 * edited values, and the PaperSizes, PageOrientations and Units lists. InitializeComponent
 * registers the resources first, then builds each section; the colour converter and gallery
 * template are created once and shared by resource key and by direct argument. Many editors are
 * switched off through the NotInfinite and MarginsShown bindings.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Xaml.Interactivity;
using FluentAvalonia.UI.Controls;

namespace Belrelio.Diagrams;
public partial class PagePropertiesPane : UserControl {
    /// <summary>
    /// The leading "!" makes the binding negate the bound value, so controls bound to it are
    /// enabled only while the page is not infinite.
    /// </summary>
    private const string NotInfinite = "!Model.Page.IsInfinite";
    /// <summary>
    /// Gates the four margin boxes so that they can be edited only while margins are shown.
    /// </summary>
    private const string MarginsShown = "Model.Page.ShowMargins";

    public PagePropertiesPane() {
        InitializeComponent();
    }

    /// <summary>
    /// Runs once from the constructor; adding the same resource key a second time would throw.
    /// </summary>
    private void InitializeComponent() {
        object colorToBrushConverter = CreateColorToBrushConverter();
        object paperSizeGalleryTemplate = CreatePaperSizeGalleryTemplate();
        Resources.Add("lonc", CreateLoncResource());
        Resources.Add("XamlColorConverter", CreateXamlColorConverter());
        Resources.Add("ColorToBrushConverter", colorToBrushConverter);
        Resources.Add("paperSizeGalleryTemplate", paperSizeGalleryTemplate);

        var panel = new StackPanel {
            Margin = new Thickness(0, 0, 0, 20)
        };
        panel.Classes.Add("UIPanel");
        Content = new ScrollViewer { Content = panel };

        panel.Children.Add(CreatePageSection());
        panel.Children.Add(CreatePaperSection(colorToBrushConverter, paperSizeGalleryTemplate));
        panel.Children.Add(CreateMarginsSection());
        panel.Children.Add(CreateSnapSection(colorToBrushConverter));
    }

    /// <summary>
    /// Builds a two-column grid with the label on the right of column 0 and the name editor in
    /// column 1.
    /// </summary>
    private static Expander CreatePageSection() {
        var expander = CreateExpander("Strings.Page", "Page");
        var grid = new Grid {
            ColumnDefinitions = new ColumnDefinitions("Auto,*"),
            RowDefinitions = new RowDefinitions("Auto,Auto")
        };
        expander.Content = grid;

        var nameLabel = CreateLabel("Strings.Name", "Name", 0);
        nameLabel.VerticalAlignment = VerticalAlignment.Center;
        nameLabel.HorizontalAlignment = HorizontalAlignment.Right;
        nameLabel.Margin = new Thickness(5);
        grid.Children.Add(nameLabel);

        var nameBox = new TextBox();
        nameBox.Classes.Add("Editor");
        Grid.SetColumn(nameBox, 1);
        Grid.SetRow(nameBox, 0);
        grid.Children.Add(nameBox);
        // The binding's Source is the text box itself, so the path begins at the box's DataContext
        // rather than depending on what data context the behavior sees. The behavior is bound
        // before it is attached to the box.
        var lostFocusBinding = new Belrelio.Drawing.LostFocusBindingBehavior();
        lostFocusBinding.Bind(Belrelio.Drawing.LostFocusBindingBehavior.TextProperty,
            new Binding("DataContext.Model.Name.Value") { Mode = BindingMode.TwoWay, Source = nameBox });
        Interaction.GetBehaviors(nameBox).Add(lostFocusBinding);

        return expander;
    }

    /// <summary>
    /// Builds nine rows, 0 to 8, in three columns: labels, editors, and units text.
    /// </summary>
    private static Expander CreatePaperSection(object colorToBrushConverter, object paperSizeGalleryTemplate) {
        var expander = CreateExpander("Strings.Paper", "Paper");
        var grid = new Grid {
            RowDefinitions = new RowDefinitions("Auto,Auto,Auto,Auto,Auto,Auto,Auto,Auto,Auto")
        };
        // The label column sizes to its content but is capped at 120, so a long localized label
        // cannot push the editors aside.
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MaxWidth = 120 });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        expander.Content = grid;

        // Infinite is the switch the rest of this section depends on; most of the other editors
        // here are disabled while it is on.
        grid.Children.Add(CreateLabel("Strings.IsInfinite", "Is infinite", 0));
        var infiniteToggle = CreateToggle("Model.IsInfinite.Value", 0);
        infiniteToggle.VerticalAlignment = VerticalAlignment.Stretch;
        grid.Children.Add(infiniteToggle);

        grid.Children.Add(CreateLabel("Strings.CanGrow", "Can Grow", 1));
        var canGrowToggle = CreateToggle("Model.CanGrow.Value", 1);
        canGrowToggle.VerticalAlignment = VerticalAlignment.Stretch;
        canGrowToggle.Bind(IsEnabledProperty, new Binding(NotInfinite));
        grid.Children.Add(canGrowToggle);

        grid.Children.Add(CreateLabel("Strings.Size", "Size", 2));
        var sizePicker = new Belrelio.Drawing.ListPicker();
        sizePicker.Classes.Add("Editor");
        Grid.SetColumn(sizePicker, 1);
        Grid.SetRow(sizePicker, 2);
        sizePicker.Bind(IsEnabledProperty, new Binding(NotInfinite));
        // The gallery template was built in InitializeComponent and decides how each paper size in
        // the picker is drawn.
        sizePicker.SetValue(Belrelio.Drawing.ListPicker.ItemTemplateProperty, paperSizeGalleryTemplate);
        // PaperSizes, PageOrientations and Units are read from the pane's DataContext itself, while
        // the selected values live under Model, so both must be present on the same data context.
        sizePicker.Bind(Belrelio.Drawing.ListPicker.ItemsSourceProperty, new Binding("PaperSizes"));
        sizePicker.Bind(Belrelio.Drawing.ListPicker.ValueProperty,
            new Binding("Model.Page.PaperSize") { Mode = BindingMode.TwoWay });
        grid.Children.Add(sizePicker);

        grid.Children.Add(CreateLabel("Strings.Width", "Width", 3));
        var widthBox = CreateNumberBox("Model.Width.Value", 3);
        widthBox.Bind(IsEnabledProperty, new Binding(NotInfinite));
        // As a custom numeric format, "0.####" keeps at least one integer digit and up to four
        // decimals, so 0.5 shows as "0.5" and 1.23456 as "1.2346".
        widthBox.SimpleNumberFormat = "0.####";
        grid.Children.Add(widthBox);
        grid.Children.Add(CreateUnitsLabel(3));

        grid.Children.Add(CreateLabel("Strings.Height", "Height", 4));
        var heightBox = CreateNumberBox("Model.Height.Value", 4);
        heightBox.Bind(IsEnabledProperty, new Binding(NotInfinite));
        heightBox.SimpleNumberFormat = "0.####";
        grid.Children.Add(heightBox);
        grid.Children.Add(CreateUnitsLabel(4));

        grid.Children.Add(CreateLabel("Strings.Orientation", "Orientation", 5));
        var orientationBox = new ComboBox();
        orientationBox.Classes.Add("Editor");
        orientationBox.Bind(ItemsControl.ItemsSourceProperty, new Binding("PageOrientations"));
        orientationBox.Bind(SelectingItemsControl.SelectedItemProperty,
            new Binding("Model.Orientation.Value") { Mode = BindingMode.TwoWay });
        Grid.SetRow(orientationBox, 5);
        Grid.SetColumn(orientationBox, 1);
        orientationBox.Bind(IsEnabledProperty, new Binding(NotInfinite));
        // The factory ignores both the item and the name scope it is given. Each generated control
        // takes the orientation item as its DataContext, so its content has to come from bindings.
        orientationBox.ItemTemplate = new FuncDataTemplate<object>((_, _) => CreateOrientationItem());
        grid.Children.Add(orientationBox);

        grid.Children.Add(CreateLabel("Strings.Units", "Units", 6));
        var unitsBox = new ComboBox();
        unitsBox.Classes.Add("Editor");
        unitsBox.Bind(ItemsControl.ItemsSourceProperty, new Binding("Units"));
        unitsBox.Bind(SelectingItemsControl.SelectedItemProperty,
            new Binding("Model.Units.Value") { Mode = BindingMode.TwoWay });
        Grid.SetRow(unitsBox, 6);
        // Each unit is shown by its Name, while the units labels next to the number boxes show
        // Model.Page.DrawingMeasureUnit.ShortName.
        unitsBox.DisplayMemberBinding = new Binding("Name");
        Grid.SetColumn(unitsBox, 1);
        grid.Children.Add(unitsBox);

        // Row 7 is composed by hand instead of through CreateLabel, so that the localized word can
        // be followed by a fixed "1:" prefix.
        var scaleLabel = new TextBlock {
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(5)
        };
        scaleLabel.Classes.Add("Label");
        Grid.SetRow(scaleLabel, 7);
        var scaleRun = new Run();
        scaleRun.Bind(Run.TextProperty, new Binding("Strings.Scale") { FallbackValue = "Scale" });
        // The result reads, for example, "Scale 1:" with the number box beside it supplying the
        // denominator. A value of 100 therefore reads as a 1:100 scale.
        scaleLabel.Inlines!.Add(scaleRun);
        scaleLabel.Inlines.Add(" ");
        scaleLabel.Inlines.Add(new Run { Text = "1:" });
        grid.Children.Add(scaleLabel);

        var scaleBox = CreateNumberBox("Model.Scale.Value", 7);
        grid.Children.Add(scaleBox);

        grid.Children.Add(CreateLabel("Strings.BackgroundColor", "Background Color", 8));
        var backgroundButton = CreateColorButton("Model.BackgroundColor", colorToBrushConverter);
        Grid.SetColumn(backgroundButton, 1);
        Grid.SetRow(backgroundButton, 8);
        // A fixed height of 32 and stretched content let the colour swatch fill the whole button.
        backgroundButton.Height = 32;
        backgroundButton.VerticalContentAlignment = VerticalAlignment.Stretch;
        backgroundButton.HorizontalAlignment = HorizontalAlignment.Stretch;
        backgroundButton.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        grid.Children.Add(backgroundButton);

        return expander;
    }

    /// <summary>
    /// While the page is infinite the entire expander is disabled, which also disables the children
    /// inside it. The number boxes are additionally gated on margins being shown.
    /// </summary>
    private static Expander CreateMarginsSection() {
        var expander = CreateExpander("Strings.Margins", "Margins");
        expander.Bind(IsEnabledProperty, new Binding(NotInfinite));
        var grid = new Grid {
            ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto"),
            RowDefinitions = new RowDefinitions("Auto,Auto,Auto,Auto,Auto")
        };
        expander.Content = grid;

        grid.Children.Add(CreateLabel("Strings.ShowMargins", "Show margins", 0));
        var showMarginsToggle = CreateToggle("Model.ShowMargins.Value", 0);
        showMarginsToggle.VerticalAlignment = VerticalAlignment.Stretch;
        grid.Children.Add(showMarginsToggle);

        grid.Children.Add(CreateLabel("Strings.Left", "Left", 1));
        var leftBox = CreateNumberBox("Model.MarginLeft.Value", 1);
        leftBox.Bind(IsEnabledProperty, new Binding(MarginsShown));
        leftBox.SimpleNumberFormat = "0.####";
        grid.Children.Add(leftBox);
        grid.Children.Add(CreateUnitsLabel(1));

        grid.Children.Add(CreateLabel("Strings.Right", "Right", 2));
        var rightBox = CreateNumberBox("Model.MarginRight.Value", 2);
        rightBox.Bind(IsEnabledProperty, new Binding(MarginsShown));
        grid.Children.Add(rightBox);
        grid.Children.Add(CreateUnitsLabel(2));

        grid.Children.Add(CreateLabel("Strings.Top", "Top", 3));
        var topBox = CreateNumberBox("Model.MarginTop.Value", 3);
        topBox.Bind(IsEnabledProperty, new Binding(MarginsShown));
        grid.Children.Add(topBox);
        grid.Children.Add(CreateUnitsLabel(3));

        grid.Children.Add(CreateLabel("Strings.Bottom", "Bottom", 4));
        var bottomBox = CreateNumberBox("Model.MarginBottom.Value", 4);
        bottomBox.Bind(IsEnabledProperty, new Binding(MarginsShown));
        grid.Children.Add(bottomBox);
        grid.Children.Add(CreateUnitsLabel(4));

        return expander;
    }

    private static Expander CreateSnapSection(object colorToBrushConverter) {
        var expander = CreateExpander("Strings.SnapAndGrid", "Snap and grid");
        var grid = new Grid {
            ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto"),
            RowDefinitions = new RowDefinitions("Auto,Auto,Auto,Auto,Auto,Auto")
        };
        expander.Content = grid;

        // The Grid label stays in row 0 and column 0 by default, so it lines up with the show-grid
        // toggle.
        var gridLabel = new TextBlock();
        gridLabel.Classes.Add("Label");
        gridLabel.Bind(TextBlock.TextProperty, new Binding("Strings.Grid") { FallbackValue = "Grid" });
        grid.Children.Add(gridLabel);
        var showGridToggle = CreateToggle("Model.ShowGrid.Value", 0);
        grid.Children.Add(showGridToggle);

        grid.Children.Add(CreateLabel("Strings.SnapToGrid", "Snap to grid", 1));
        grid.Children.Add(CreateToggle("Model.SnapToGrid.Value", 1));

        grid.Children.Add(CreateLabel("Strings.SnapToObjects", "Snap to objects", 2));
        grid.Children.Add(CreateToggle("Model.SnapToObjects.Value", 2));

        grid.Children.Add(CreateLabel("Strings.Spacing", "Spacing", 3));
        var spacingBox = CreateNumberBox("Model.GridSpacing.Value", 3);
        // In "#.####" no integer digit is required, so 0.5 formats as ".5". Zero formats as an
        // empty string.
        spacingBox.SimpleNumberFormat = "#.####";
        grid.Children.Add(spacingBox);
        var spacingUnits = CreateUnitsLabel(3);
        spacingUnits.VerticalAlignment = VerticalAlignment.Center;
        grid.Children.Add(spacingUnits);

        var angleLabel = CreateLabel("Strings.AngleSnap", "Angle snap", 4);
        angleLabel.VerticalAlignment = VerticalAlignment.Center;
        angleLabel.Margin = new Thickness(5);
        grid.Children.Add(angleLabel);
        var angleBox = CreateNumberBox("Model.AngleSnap.Value", 4);
        angleBox.SimpleNumberFormat = "#.####";
        grid.Children.Add(angleBox);
        // Angle snap shows a fixed degree sign in place of the drawing unit that CreateUnitsLabel
        // would bind.
        var degreesLabel = new TextBlock {
            Text = "°",
            VerticalAlignment = VerticalAlignment.Center
        };
        degreesLabel.Classes.Add("UnitsLabel");
        Grid.SetColumn(degreesLabel, 2);
        Grid.SetRow(degreesLabel, 4);
        grid.Children.Add(degreesLabel);

        grid.Children.Add(CreateLabel("Strings.GridColor", "Grid Color", 5));
        var gridColorButton = CreateColorButton("Model.GridColor", colorToBrushConverter);
        gridColorButton.Classes.Add("Editor");
        Grid.SetColumn(gridColorButton, 1);
        Grid.SetRow(gridColorButton, 5);
        grid.Children.Add(gridColorButton);

        return expander;
    }

    /// <summary>
    /// The header falls back to the given English text when the Strings path cannot be resolved.
    /// Each section starts expanded.
    /// </summary>
    private static Expander CreateExpander(string headerPath, string fallback) {
        var expander = new Expander();
        expander.Bind(HeaderedContentControl.HeaderProperty, new Binding(headerPath) { FallbackValue = fallback });
        expander.IsExpanded = true;
        return expander;
    }

    /// <summary>
    /// Labels are always placed in column 0, the default, and only the row is set here.
    /// </summary>
    private static TextBlock CreateLabel(string textPath, string fallback, int row) {
        var label = new TextBlock();
        label.Classes.Add("Label");
        label.Bind(TextBlock.TextProperty, new Binding(textPath) { FallbackValue = fallback });
        Grid.SetRow(label, row);
        return label;
    }

    /// <summary>
    /// The label goes in column 2, next to the number box in column 1. It shows the short name of
    /// the page's current measurement unit.
    /// </summary>
    private static TextBlock CreateUnitsLabel(int row) {
        var label = new TextBlock();
        label.Classes.Add("UnitsLabel");
        label.Bind(TextBlock.TextProperty, new Binding("Model.Page.DrawingMeasureUnit.ShortName"));
        Grid.SetColumn(label, 2);
        Grid.SetRow(label, row);
        return label;
    }

    /// <summary>
    /// Empty on and off content hides the switch's text. Spanning columns 1 and 2 lets the switch
    /// use the units column, which it never needs.
    /// </summary>
    private static ToggleSwitch CreateToggle(string valuePath, int row) {
        var toggle = new ToggleSwitch {
            OnContent = "",
            OffContent = ""
        };
        toggle.Classes.Add("Editor");
        toggle.Bind(ToggleButton.IsCheckedProperty, new Binding(valuePath) { Mode = BindingMode.TwoWay });
        Grid.SetColumn(toggle, 1);
        Grid.SetRow(toggle, row);
        Grid.SetColumnSpan(toggle, 2);
        return toggle;
    }

    /// <summary>
    /// The value binding is two-way, so edits flow back into the model property. Callers adjust the
    /// enabled binding and the number format afterwards.
    /// </summary>
    private static FANumberBox CreateNumberBox(string valuePath, int row) {
        var box = new FANumberBox();
        box.Classes.Add("Editor");
        box.Bind(FANumberBox.ValueProperty, new Binding(valuePath) { Mode = BindingMode.TwoWay });
        Grid.SetColumn(box, 1);
        Grid.SetRow(box, row);
        return box;
    }

    /// <summary>
    /// colorPath names an object exposing IsEnabled and Value. For example, "Model.GridColor" binds
    /// to "Model.GridColor.IsEnabled" and "Model.GridColor.Value".
    /// </summary>
    private static Button CreateColorButton(string colorPath, object colorToBrushConverter) {
        var button = new Button();
        button.Bind(IsEnabledProperty, new Binding(colorPath + ".IsEnabled"));

        var colorEditor = new Belrelio.Drawing.ColorEditor();
        // The flyout's editor writes the colour back two-way and receives Model.ChangeTracker.
        colorEditor.Bind(Belrelio.Drawing.ColorEditor.ColorProperty,
            new Binding(colorPath + ".Value") { Mode = BindingMode.TwoWay });
        colorEditor.Bind(Belrelio.Drawing.ColorEditor.ChangeTrackerProperty, new Binding("Model.ChangeTracker"));
        button.Flyout = new Flyout { Content = colorEditor };

        var swatch = new Rectangle {
            VerticalAlignment = VerticalAlignment.Stretch,
            HorizontalAlignment = HorizontalAlignment.Stretch
        };
        // The converter arrives typed as object and is cast here; anything that is not an
        // IValueConverter throws InvalidCastException when the button is built.
        swatch.Bind(Shape.FillProperty, new Binding(colorPath + ".Value") {
            Converter = (IValueConverter)colorToBrushConverter
        });
        button.Content = swatch;
        return button;
    }
}
