/*
 * Builds a tool button's template tree in code: a transparent root panel holds a highlight border
 * and a centered grid, whose children are a 40 by 40 icon box and a hidden text label. Each named
 * part is registered in the name scope from the service provider, so it can be looked up by its
 * name. Values are set at template priority. Foreground, glyph, content and label text come from
 * the templated control through template bindings. Two small helpers decide between binding a
 * value and assigning it directly.
 */
using System;
using Belrelio.Drawing;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using FluentAvalonia.UI.Controls;

namespace CompiledAvaloniaXaml;

public partial class StyleResources
{
    private partial class ToolButtonClosure
    {
        private class BuilderClosure
        {
            public static object Build(IServiceProvider serviceProvider)
            {
                // Both the provider and the scope may be null. Every Register call uses ?., so the
                // tree still builds without a scope, but no part can then be found by name.
                var nameScope = serviceProvider?.GetService(typeof(INameScope)) as INameScope;

                var root = new Panel { Name = "PART_Root" };
                nameScope?.Register("PART_Root", root);
                // The brush has alpha 0, so it draws nothing, yet unlike a null background it
                // makes the whole panel area hit-testable.
                root.SetValue(Panel.BackgroundProperty, new ImmutableSolidColorBrush(0x00FFFFFF), BindingPriority.Template);

                // The highlight is added before the grid, so it is drawn beneath the icon and
                // label. Its brush is transparent here, so it shows nothing until another value
                // replaces it.
                var highlight = new Border { Name = "PART_HL" };
                root.Children.Add(highlight);
                nameScope?.Register("PART_HL", highlight);
                highlight.SetValue(Border.BackgroundProperty, new ImmutableSolidColorBrush(0x00FFFFFF), BindingPriority.Template);
                highlight.SetValue(Border.CornerRadiusProperty, new CornerRadius(2, 2, 2, 2), BindingPriority.Template);
                highlight.SetValue(Layoutable.MarginProperty, new Thickness(1, 1, 1, 1), BindingPriority.Template);
                highlight.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Stretch, BindingPriority.Template);
                highlight.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Stretch, BindingPriority.Template);

                // Neither child is given a row or column here, so both start in the first cell.
                var grid = new Grid
                {
                    RowDefinitions = new RowDefinitions("Auto,Auto"),
                    ColumnDefinitions = new ColumnDefinitions("Auto,Auto")
                };
                root.Children.Add(grid);
                grid.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                grid.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);

                var iconPanel = new Panel { Name = "PART_IconPanel" };
                grid.Children.Add(iconPanel);
                nameScope?.Register("PART_IconPanel", iconPanel);
                iconPanel.SetValue(Layoutable.WidthProperty, 40d, BindingPriority.Template);
                iconPanel.SetValue(Layoutable.HeightProperty, 40d, BindingPriority.Template);

                // A 30 by 30 icon at font size 30, centered in the 40 by 40 panel, leaves 5 units
                // of space on every side.
                var icon = new FontIcon { Name = "PART_Icon" };
                iconPanel.Children.Add(icon);
                nameScope?.Register("PART_Icon", icon);
                icon.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                icon.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                icon.Bind(FAIconElement.ForegroundProperty, new TemplateBinding(TemplatedControl.ForegroundProperty));
                icon.Bind(FontIcon.GlyphProperty, new TemplateBinding(ControlHelper.SymbolGlyphProperty));
                // The resource is resolved once, while the template is built. It may come back as
                // a binding, a FontFamily or null, and ApplyFontFamily handles each case.
                var iconFont = new StaticResourceExtension("IconFont").ProvideValue(serviceProvider);
                DynamicSetters.ApplyFontFamily(icon, BindingPriority.Template, iconFont);
                icon.SetValue(FontIcon.FontSizeProperty, 30d, BindingPriority.Template);
                icon.SetValue(Layoutable.WidthProperty, 30d, BindingPriority.Template);
                icon.SetValue(Layoutable.HeightProperty, 30d, BindingPriority.Template);

                var content = new ContentPresenter { Name = "PART_Content" };
                // The presenter shares the icon panel with the icon, so any content overlaps the
                // glyph in the same 40 by 40 area.
                iconPanel.Children.Add(content);
                nameScope?.Register("PART_Content", content);
                content.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                content.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                content.Bind(ContentPresenter.ForegroundProperty, new TemplateBinding(TemplatedControl.ForegroundProperty));
                DynamicSetters.ApplyContent(content, BindingPriority.Template, new TemplateBinding(ContentControl.ContentProperty));

                var label = new TextBlock { Name = "PART_Label" };
                grid.Children.Add(label);
                nameScope?.Register("PART_Label", label);
                // The label starts hidden at template priority, so it stays hidden unless a value
                // with higher precedence overrides it.
                label.SetValue(Visual.IsVisibleProperty, false, BindingPriority.Template);
                label.Bind(TextBlock.TextProperty, new TemplateBinding(ControlHelper.LabelProperty));
                label.Bind(TextBlock.ForegroundProperty, new TemplateBinding(TemplatedControl.ForegroundProperty));
                label.SetValue(Layoutable.MarginProperty, new Thickness(4, 4, 4, 4), BindingPriority.Template);

                // The caller receives the root, which carries the whole tree.
                return root;
            }

            private class DynamicSetters
            {
                /// <summary>
                /// A binding is attached. A FontFamily or null is set at the given priority. Any
                /// other value, such as a string resource, throws InvalidCastException.
                /// </summary>
                public static void ApplyFontFamily(FontIcon icon, BindingPriority priority, object value)
                {
                    if (value is IBinding binding)
                    {
                        icon.Bind(FontIcon.FontFamilyProperty, binding);
                        return;
                    }
                    if (value is FontFamily || value == null)
                    {
                        icon.SetValue(FontIcon.FontFamilyProperty, (FontFamily)value, priority);
                        return;
                    }
                    throw new InvalidCastException();
                }

                /// <summary>
                /// A non-null binding is attached. With a null binding, the content is set to null
                /// at the given priority.
                /// </summary>
                public static void ApplyContent(ContentPresenter presenter, BindingPriority priority, IBinding binding)
                {
                    if (binding != null)
                    {
                        presenter.Bind(ContentPresenter.ContentProperty, binding);
                        return;
                    }
                    presenter.SetValue(ContentPresenter.ContentProperty, null, priority);
                }
            }
        }
    }
}
