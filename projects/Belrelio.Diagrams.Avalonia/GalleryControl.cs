/*
 * Builds, entirely in code, a scrollable start page of recent files and grouped gallery items,
 * with a close button docked above it. The lists take their items from the GalleryModel child of
 * the DesignerModel data context, and they are wired up again on every data context change.
 * Clicking an item either opens a sample file through the file model or builds a document from
 * code and makes it current, and then hides the gallery through the app view state. Recent entries
 * reopen through the file model.
 */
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
/// set (File, New): the recent files, then the gallery model's groups with a button per item; an item
/// made in code opens as a new document, as AppWorkspace.InitDoc does, a template or sample through the
/// file model.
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
        // The command is looked up by its key in the app view state's command collection on the
        // inherited data context.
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
                        // Every item gets the same 140 by 90 tile, and the wrap panel flows these
                        // tiles into rows.
                        var button = new Button { Width = 140, Height = 90, Margin = new Thickness(4), Content = item?.Title };
                        // The lambda captures this tile's item, so each click opens its own entry.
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

        var recent = new ItemsControl
        {
            ItemTemplate = new FuncDataTemplate<RecentGalleryItem>((item, _) =>
            {
                var button = new Button { Margin = new Thickness(4), Content = item?.Title };
                button.Click += (s, e) => OpenRecent(item);
                return button;
            })
        };
        // This binding resolves against the list's own data context, which OnDataContextChanged
        // sets to the gallery model rather than the designer model.
        recent.Bind(ItemsControl.ItemsSourceProperty, new Binding("RecentItems"));
        var lists = new StackPanel();
        lists.Children.Add(new TextBlock { Text = "Recent files", FontSize = 16, FontWeight = FontWeight.Bold, Margin = new Thickness(8, 8, 8, 4) });
        lists.Children.Add(recent);
        lists.Children.Add(groups);

        var root = new DockPanel();
        DockPanel.SetDock(close, Dock.Top);
        root.Children.Add(close);
        // As the dock panel's last, undocked child, the scroll viewer fills the space under the
        // button.
        root.Children.Add(new ScrollViewer { Content = lists });
        Content = root;
        this.groups = groups;
        this.recent = recent;
    }

    private readonly ItemsControl groups;
    private readonly ItemsControl recent;

    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        // Without a DesignerModel or its gallery child, both sources become null and the lists
        // show nothing.
        var gallery = (DataContext as DesignerModel)?.GetChildModel<GalleryModel>();
        groups.ItemsSource = gallery?.Groups;
        recent.DataContext = gallery;
    }

    private async void Open(GalleryItem item)
    {
        var model = DataContext as DesignerModel;
        if (model == null)
            return;
        // Only file and code items are handled; any other item returns before the gallery is
        // hidden.
        if (item is FileGalleryItem fileItem)
            await model.FileModel.OpenSampleDocument(fileItem.FileUrl, fileItem.Title);
        else if (item is CodeGalleryItem<Document> codeItem)
        {
            // The new document model is added to the open documents before it becomes the current
            // one.
            var documentModel = new DocumentModel(model.Container, codeItem.CreateDocument(), item.Title);
            model.DocumentModels.Add(documentModel);
            model.DocumentModel = documentModel;
        }
        else
            return;
        model.AppViewStateModel.State.IsGalleryVisible = false;
    }

    private async void OpenRecent(RecentGalleryItem item)
    {
        if (DataContext is DesignerModel model)
            await model.FileModel.OpenRecentDocument(item.Token, item.FileUrl);
    }
}
