/*
 * Builds the fill editor pane's whole visual tree in code rather than from markup. Every control
 * binds to a path under DocumentModel.FillEditorService or DocumentModel.ChangeTracker on the
 * inherited DataContext, so the pane keeps no fill values of its own. The layout has four rows: a
 * source button with a flyout list, an items control of editors, a cell where the linear, radial,
 * image and hatch sections sit on top of each other, and a color editor. Each section binds its
 * visibility to its own IsFillType flag, so the service decides which one shows. Resources must be
 * added before the builders run, because they fetch templates and converters with FindResource.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media.Immutable;
using Avalonia.Xaml.Interactivity;
using FluentAvalonia.UI.Controls;
using Belrelio.Drawing;
using Avalonia.Controls.Primitives;
using Visual = Avalonia.Visual;
using SelectionMode = Avalonia.Controls.SelectionMode;

namespace Belrelio.Diagrams
{
    public partial class FillEditorPane : UserControl
    {
        /// <summary>
        /// Binding path prefixes are resolved against the DataContext, so that object must expose a
        /// DocumentModel property for any of these bindings to resolve.
        /// </summary>
        private const string EditorPath = "DocumentModel.FillEditorService";
        private const string ChangeTrackerPath = "DocumentModel.ChangeTracker";
        /// <summary>
        /// As a custom numeric format, this shows at least one integer digit and at most two
        /// decimals, so 0 displays as 0 and 12.5 as 12.5.
        /// </summary>
        private const string NumberFormat = "##0.##";

        /// <summary>
        /// Kept as fields, not just registered by name, so the selection handler attached in
        /// CreateFillSourceButton can reach the list and the button that opens it.
        /// </summary>
        private Button fillSourceButton;
        private ListBox fillSourceListBox;

        /// <summary>
        /// The order of steps matters: the five resources go in first because the Create methods
        /// look them up by key, and the name scope is attached only after the tree is built and
        /// every name is registered.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = new NameScope();
            Resources.Add("fillSourceTemplate", CreateFillSourceTemplate());
            Resources.Add("gradientPositionTemplate", CreateGradientPositionTemplate());
            Resources.Add("comboFillTemplate", CreateComboFillTemplate());
            Resources.Add("imgC", new ArrayToImageConverter());
            Resources.Add("cb", new ColorToBrushConverter());

            var rootGrid = new Grid { RowDefinitions = new RowDefinitions("Auto,Auto,Auto,*") };
            rootGrid.Bind(InputElement.IsEnabledProperty, new Binding(EditorPath));

            rootGrid.Children.Add(CreateFillSourceButton(nameScope));

            var editorsControl = new ItemsControl { ItemTemplate = CreateEditorTemplate(), ItemsPanel = CreateEditorsPanel() };
            Grid.SetRow(editorsControl, 1);
            editorsControl.Bind(ItemsControl.ItemsSourceProperty, new Binding(EditorPath + ".Editors"));
            rootGrid.Children.Add(editorsControl);

            var sectionsGrid = new Grid { Margin = new Thickness(0, 10, 0, 10) };
            Grid.SetRow(sectionsGrid, 2);
            sectionsGrid.Children.Add(CreateLinearGradientSection());
            sectionsGrid.Children.Add(CreateRadialGradientSection());
            sectionsGrid.Children.Add(CreateImageSection());
            sectionsGrid.Children.Add(CreateHatchSection());
            rootGrid.Children.Add(sectionsGrid);

            var colorGrid = new Grid();
            Grid.SetRow(colorGrid, 3);
            var colorEditor = new ColorEditor();
            colorEditor.Bind(ColorEditor.ColorProperty, new Binding(EditorPath + ".Editor.Color") { Mode = BindingMode.TwoWay });
            colorEditor.Bind(Visual.IsVisibleProperty, new Binding(EditorPath + ".Editor.HasColor"));
            colorEditor.Bind(ColorEditor.ChangeTrackerProperty, new Binding(ChangeTrackerPath));
            colorGrid.Children.Add(colorEditor);
            rootGrid.Children.Add(colorGrid);

            Content = rootGrid;

            NameScope.SetNameScope(this, nameScope);
            nameScope.Complete();
        }

        /// <summary>
        /// Creates the button and its flyout list, stores both in the fields, and registers each
        /// under the same name it carries in Name.
        /// </summary>
        private Button CreateFillSourceButton(NameScope nameScope)
        {
            fillSourceButton = new Button
            {
                Name = "fillSourceButton",
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(2)
            };
            nameScope.Register("fillSourceButton", fillSourceButton);

            fillSourceListBox = new ListBox { Name = "fillSourceListBox" };
            nameScope.Register("fillSourceListBox", fillSourceListBox);
            // The list shows every available source and the button below shows the current Source,
            // both rendered with the same template.
            fillSourceListBox.Bind(ItemsControl.ItemsSourceProperty, new Binding(EditorPath + ".Sources"));
            // Resolves only because InitializeComponent added this template before calling this
            // method; a null result would leave the items without a template.
            fillSourceListBox.ItemTemplate = this.FindResource("fillSourceTemplate") as IDataTemplate;
            fillSourceListBox.SelectionMode = SelectionMode.Single;
            fillSourceListBox.AutoScrollToSelectedItem = true;
            // Single selection means a change carries at most one newly chosen source into the
            // handler.
            fillSourceListBox.SelectionChanged += FillSourceListBox_SelectionChanged;

            // The list lives only inside the flyout, so it is built once here and shown each time
            // the button is pressed.
            fillSourceButton.Flyout = new Flyout
            {
                Placement = PlacementMode.BottomEdgeAlignedRight,
                Content = fillSourceListBox
            };

            var selectedSource = new ContentControl { HorizontalContentAlignment = HorizontalAlignment.Left };
            selectedSource.Bind(ContentControl.ContentProperty, new Binding(EditorPath + ".Source"));
            selectedSource.ContentTemplate = this.FindResource("fillSourceTemplate") as IDataTemplate;
            fillSourceButton.Content = selectedSource;

            return fillSourceButton;
        }

        /// <summary>
        /// The angle row holds a label and a slider across columns 1 and 2; row 1 holds a number
        /// box and a degree sign bound to the same Angle value.
        /// </summary>
        private Grid CreateLinearGradientSection()
        {
            const string path = EditorPath + ".LinearFillEditor";

            var panel = CreatePanel();
            panel.RowDefinitions = new RowDefinitions("Auto,Auto");
            panel.ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto");

            var angleLabel = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(2),
                FontSize = 14
            };
            angleLabel.Classes.Add("Label");
            angleLabel.Bind(TextBlock.TextProperty, new Binding("Strings.Angle") { FallbackValue = "Angle" });
            panel.Children.Add(angleLabel);

            // The range stops at 359 because 360 degrees is the same direction as 0; SmallChange
            // and LargeChange of 1 make each key step one degree.
            var angleSlider = new Slider
            {
                Minimum = 0,
                Maximum = 359,
                SmallChange = 1,
                LargeChange = 1,
                Margin = new Thickness(2)
            };
            angleSlider.Bind(RangeBase.ValueProperty, new Binding(path + ".Angle") { Mode = BindingMode.TwoWay });
            Grid.SetColumn(angleSlider, 1);
            Grid.SetColumnSpan(angleSlider, 2);
            var tracker = new SliderChangeTrackerBehavior();
            // The Source is the slider itself, so the path reads the slider's inherited
            // DataContext and then its ChangeTracker.
            tracker.Bind(SliderChangeTrackerBehavior.ChangeTrackerProperty, new Binding("DataContext." + ChangeTrackerPath) { Source = angleSlider });
            Interaction.GetBehaviors(angleSlider).Add(tracker);
            panel.Children.Add(angleSlider);

            // The slider and the number box both bind TwoWay to Angle, so dragging the slider
            // updates the box and typing updates the slider.
            panel.Children.Add(CreateNumberBox(path + ".Angle", 1));
            panel.Children.Add(CreateUnitsLabel("°", 1));

            return CreateGradientSection(path, panel);
        }

        private Grid CreateRadialGradientSection()
        {
            const string path = EditorPath + ".RadialFillEditor";

            // Three rows, for center X, center Y and radius, each a label, a number box and a
            // percent sign.
            var panel = CreatePanel();
            panel.ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto");
            panel.RowDefinitions = new RowDefinitions("Auto,Auto,Auto");

            panel.Children.Add(CreateCoordinateLabel("X", 0));
            panel.Children.Add(CreateNumberBox(path + ".CenterX", 0));
            panel.Children.Add(CreateUnitsLabel("%", 0));
            panel.Children.Add(CreateCoordinateLabel("Y", 1));
            panel.Children.Add(CreateNumberBox(path + ".CenterY", 1));
            panel.Children.Add(CreateUnitsLabel("%", 1));
            panel.Children.Add(CreateCoordinateLabel("R", 2));
            panel.Children.Add(CreateNumberBox(path + ".Radius", 2));
            panel.Children.Add(CreateUnitsLabel("%", 2));

            return CreateGradientSection(path, panel);
        }

        private Grid CreateImageSection()
        {
            const string path = EditorPath + ".BitmapFillEditor";

            var section = new Grid();
            // The image section skips CreateGradientSection and binds its own visibility, because
            // it has no gradient position preview.
            section.Bind(Visual.IsVisibleProperty, new Binding(path + ".IsFillType"));

            var stack = new StackPanel();

            var image = new Image { Width = 200, Height = 200 };
            // The converter resource turns the fill's Image value into something Image.Source
            // accepts.
            image.Bind(Image.SourceProperty, new Binding(path + ".Fill.Image")
            {
                Converter = this.FindResource("imgC") as IValueConverter
            });
            stack.Children.Add(new Border
            {
                BorderThickness = new Thickness(1),
                BorderBrush = new ImmutableSolidColorBrush(0xFFD3D3D3),
                Padding = new Thickness(2),
                HorizontalAlignment = HorizontalAlignment.Center,
                Child = image
            });

            // The indexer path picks a command by key from the bitmap editor's Commands
            // collection.
            stack.Children.Add(CreateImageButton("Strings.LoadImage", path + ".Commands[LoadImage]"));
            stack.Children.Add(CreateImageButton("Strings.ClearImage", path + ".Commands[ClearImage]"));

            section.Children.Add(stack);
            return section;
        }

        private Grid CreateHatchSection()
        {
            const string path = EditorPath + ".HatchFillEditor";

            var section = new Grid();
            section.Bind(Visual.IsVisibleProperty, new Binding(path + ".IsFillType"));

            // Column 0 holds the labels and column 1 the editors; only rows 0 to 2 get children.
            var panel = new Grid
            {
                Margin = new Thickness(8, 0, 8, 0),
                ColumnDefinitions = new ColumnDefinitions("Auto,*"),
                RowDefinitions = new RowDefinitions("Auto,Auto,Auto,Auto")
            };
            panel.Classes.Add("UIPanel");

            panel.Children.Add(CreateBoundLabel("Strings.HatchType", "Hatch type", 0));

            var hatchTypeCombo = new ComboBox
            {
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Height = 36,
                Margin = new Thickness(2)
            };
            hatchTypeCombo.Classes.Add("Editor");
            hatchTypeCombo.Bind(ItemsControl.ItemsSourceProperty, new Binding(path + ".HatchTypes"));
            Grid.SetRow(hatchTypeCombo, 0);
            Grid.SetColumn(hatchTypeCombo, 1);
            hatchTypeCombo.ItemTemplate = this.FindResource("comboFillTemplate") as IDataTemplate;
            // TwoWay on SelectedValue writes the chosen hatch type back to the editor, and a
            // change there selects the matching item.
            hatchTypeCombo.Bind(SelectingItemsControl.SelectedValueProperty, new Binding(path + ".HatchType") { Mode = BindingMode.TwoWay });
            panel.Children.Add(hatchTypeCombo);

            panel.Children.Add(CreateBoundLabel("Strings.Background", "Background", 1));
            // Each color row is a swatch button: pressing it runs the edit command, and the swatch
            // shows the fill's current color.
            panel.Children.Add(CreateColorButton(path + ".Commands[EditBackgroundColor]", path + ".Fill.BackgroundColor", 1));
            panel.Children.Add(CreateBoundLabel("Strings.Hatch", "Hatch", 2));
            panel.Children.Add(CreateColorButton(path + ".Commands[EditHatchColor]", path + ".Fill.HatchColor", 2));

            section.Children.Add(panel);
            return section;
        }

        /// <summary>
        /// Wraps a gradient panel in a section whose row 0 shows the position template with the
        /// gradient editor itself as content; the panel goes into row 1, set by CreatePanel.
        /// </summary>
        private Grid CreateGradientSection(string path, Grid panel)
        {
            var section = new Grid { RowDefinitions = new RowDefinitions("Auto,Auto") };
            section.Bind(Visual.IsVisibleProperty, new Binding(path + ".IsFillType"));

            var position = new ContentControl
            {
                ContentTemplate = this.FindResource("gradientPositionTemplate") as IDataTemplate
            };
            position.Bind(ContentControl.ContentProperty, new Binding(path));
            section.Children.Add(position);

            section.Children.Add(panel);
            return section;
        }

        /// <summary>
        /// Grid.SetRow to 1 is what places the panel under the position preview in
        /// CreateGradientSection.
        /// </summary>
        private static Grid CreatePanel()
        {
            var panel = new Grid
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Margin = new Thickness(8, 0, 8, 0)
            };
            panel.Classes.Add("UIPanel");
            Grid.SetRow(panel, 1);
            return panel;
        }

        private static TextBlock CreateCoordinateLabel(string text, int row)
        {
            var label = new TextBlock
            {
                Text = text,
                Margin = new Thickness(2),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            label.Classes.Add("Label");
            Grid.SetRow(label, row);
            return label;
        }

        /// <summary>
        /// FallbackValue keeps the label readable while the Strings path does not resolve.
        /// </summary>
        private static TextBlock CreateBoundLabel(string path, string fallback, int row)
        {
            var label = new TextBlock();
            label.Classes.Add("Label");
            label.Bind(TextBlock.TextProperty, new Binding(path) { FallbackValue = fallback });
            Grid.SetRow(label, row);
            return label;
        }

        /// <summary>
        /// Always column 2, beside the number box in column 1 of the same row.
        /// </summary>
        private static TextBlock CreateUnitsLabel(string text, int row)
        {
            var label = new TextBlock
            {
                Text = text,
                Margin = new Thickness(2),
                VerticalAlignment = VerticalAlignment.Center
            };
            label.Classes.Add("UnitsLabel");
            Grid.SetColumn(label, 2);
            Grid.SetRow(label, row);
            return label;
        }

        /// <summary>
        /// Always column 1, the middle column of the three-column gradient panels.
        /// </summary>
        private static FANumberBox CreateNumberBox(string path, int row)
        {
            var numberBox = new FANumberBox
            {
                SimpleNumberFormat = NumberFormat,
                Margin = new Thickness(2)
            };
            numberBox.Classes.Add("Editor");
            numberBox.Bind(FANumberBox.ValueProperty, new Binding(path) { Mode = BindingMode.TwoWay });
            Grid.SetColumn(numberBox, 1);
            Grid.SetRow(numberBox, row);
            return numberBox;
        }

        /// <summary>
        /// Unlike CreateBoundLabel, the text binding has no fallback, so the button is blank while
        /// the string path does not resolve.
        /// </summary>
        private static Button CreateImageButton(string textPath, string commandPath)
        {
            var button = new Button { Margin = new Thickness(8, 2, 8, 2) };
            button.Bind(ContentControl.ContentProperty, new Binding(textPath));
            button.Bind(Button.CommandProperty, new Binding(commandPath));
            return button;
        }

        /// <summary>
        /// Not static, unlike the other helpers, because it looks up the color-to-brush converter
        /// in this control's resources.
        /// </summary>
        private Button CreateColorButton(string commandPath, string colorPath, int row)
        {
            var button = new Button
            {
                Height = 36,
                Margin = new Thickness(2),
                VerticalContentAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };
            Grid.SetRow(button, row);
            Grid.SetColumn(button, 1);
            button.Bind(Button.CommandProperty, new Binding(commandPath));

            var swatch = new Rectangle
            {
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Margin = new Thickness(2)
            };
            // The converter turns the bound color into a brush, since Shape.Fill takes a brush and
            // not a color.
            swatch.Bind(Shape.FillProperty, new Binding(colorPath)
            {
                Converter = this.FindResource("cb") as IValueConverter
            });
            button.Content = swatch;

            return button;
        }
    }
}
