/*
 * Builds a data template for drawing panel view models that shows a theme's colors as a list. The
 * theme's colors are copied once into a collection of name and color pairs. Each time the template
 * is applied to a ThemePropertiesViewModel, it builds an ItemsControl over that shared collection,
 * and each row shows a ColorView beside the color's name. Any other view model gets no control.
 */
using System.Collections.ObjectModel;
using System.Linq;

using Belrelio.UI.Avalonia.ViewModels.Panels;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;

namespace Belrelio.UI.Avalonia.Resources.DrawingPanelViews;
public partial class ThemeColors : UserControl
{
    public static IDataTemplate CreateTemplate(Theme theme)
    {
        // The collection is filled once per CreateTemplate call, so later changes to theme.Colors
        // do not show in panels this template builds.
        ObservableCollection<ColorData> colors = new ObservableCollection<ColorData>(
                theme.Colors.Select((kvp) => new ColorData(kvp.Key, kvp.Value))
            );

        // The trailing true turns on recycling, so Avalonia may reuse a built panel for another
        // matching view model instead of calling this function again.
        return new FuncDataTemplate<DrawingPanelViewModelBase>((viewmodel, provider) =>
        {
            // If the view model being templated is missing or is not a ThemePropertiesViewModel,
            // the template yields null and nothing is shown.
            if (viewmodel is BindableColorsViewModel.ThemePropertiesViewModel root)
            {
                var panel = new ItemsControl();
                panel.ItemsSource = colors;
                panel.ItemTemplate = new FuncDataTemplate<ColorData>((color, provider) =>
                {
                    ColorView colorGrid = new ColorView();
                    colorGrid.IsVisible = true;
                    colorGrid.MaxColorComponentLength = 35;

                    colorGrid.BringIntoView();
                    // Each editor gets a per-color name, for example "ThemeProperty_Accent" for a
                    // color named Accent.
                    colorGrid.Name = $"ThemeProperty_{color!.ColorName}";
                    // The color is set at StyleTrigger priority rather than as a local value, so
                    // any local value set on the editor takes precedence over it.
                    colorGrid.SetValue(ColorView.ColorProperty, color.Color!, BindingPriority.StyleTrigger);
                    // Each row's DataContext is its ColorData item, so the "ColorName" binding
                    // below resolves against it, and OneTime reads the name only once.
                    return new StackPanel()
                    {
                        Orientation = Orientation.Horizontal,
                        Margin = new Thickness(0d, 2d, 10d, 2d),
                        Children =
                        {
                            new ContentPresenter()
                            {
                                Width = 82,
                                Height = 32,
                                Margin = new Thickness(10, 0, 10, 0),
                                Content = colorGrid
                            },
                            new TextBlock()
                            {
                                FontSize = 20,
                                Margin = new Thickness(10, 0, 0, 0),
                                VerticalAlignment = VerticalAlignment.Center,
                                HorizontalAlignment = HorizontalAlignment.Left,
                                [!TextBlock.TextProperty] = new Binding("ColorName")
                                {
                                    Mode = BindingMode.OneTime
                                }
                            }
                        }
                    };
                });
                return panel;
            }

            return null;
        }, true);
    }
}
