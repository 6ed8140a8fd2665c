using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams;

/// <summary>
/// The new document gallery beside the designer, shown while the view state's IsGalleryVisible is
/// set (File, New): the gallery model's groups with a button per item; an item made in code opens
/// as a new document, as AppWorkspace.InitDoc does.
/// </summary>
public class GalleryControl : UserControl
{
    static GalleryControl()
    {
        // Hidden until the view state asks for it.
        IsVisibleProperty.OverrideDefaultValue<GalleryControl>(false);
    }

    public GalleryControl()
    {
        Background = Brushes.White;
        var close = new Button { Content = "Close", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
        close.Bind(Button.CommandProperty, new Binding("AppViewStateModel.Commands[CloseGallery]"));

        var groups = new ItemsControl
        {
            ItemTemplate = new FuncDataTemplate<object>((group, _) =>
            {
                var title = new TextBlock { FontSize = 16, FontWeight = FontWeight.Bold, Margin = new Thickness(8, 8, 8, 4) };
                title.Bind(TextBlock.TextProperty, new Binding("Title"));
                var items = new ItemsControl
                {
                    ItemsPanel = new FuncTemplate<Panel>(() => new WrapPanel()),
                    ItemTemplate = new FuncDataTemplate<GalleryItem>((item, _) =>
                    {
                        var button = new Button { Width = 140, Height = 90, Margin = new Thickness(4), Content = item?.Title };
                        button.Click += (s, e) => Open(item);
                        return button;
                    })
                };
                items.Bind(ItemsControl.ItemsSourceProperty, new Binding("Items"));
                var panel = new StackPanel();
                panel.Children.Add(title);
                panel.Children.Add(items);
                return panel;
            })
        };

        var root = new DockPanel();
        DockPanel.SetDock(close, Dock.Top);
        root.Children.Add(close);
        root.Children.Add(new ScrollViewer { Content = groups });
        Content = root;
        this.groups = groups;
    }

    private readonly ItemsControl groups;

    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        groups.ItemsSource = (DataContext as DesignerModel)?.GetChildModel<GalleryModel>().Groups;
    }

    private void Open(GalleryItem item)
    {
        var model = DataContext as DesignerModel;
        if (model == null || item is not CodeGalleryItem<Document> codeItem)
            return;
        var documentModel = new DocumentModel(model.Container, codeItem.CreateDocument(), item.Title);
        model.DocumentModels.Add(documentModel);
        model.DocumentModel = documentModel;
        model.AppViewStateModel.State.IsGalleryVisible = false;
    }
}
