/*
 * Builds gallery buttons from the GalleryModel of the DesignerModel in its DataContext, and
 * rebuilds the whole view whenever the DataContext changes. A click on a code item creates a
 * document, adds it to the designer's open documents and makes it current. A click on a file item
 * opens the sample through the file model. In both cases DocumentCreated is raised afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Belrelio.Drawing.UI;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// The new-document gallery: blank animations and samples; raises DocumentCreated once a picked item is open.
    /// </summary>
    public class GalleryControl : UserControl
    {
        public GalleryControl()
        {
            // Content is built only on a DataContext change; without a DesignerModel the view is
            // an empty scroll panel.
            DataContextChanged += (s, e) => Build();
        }

        public event EventHandler DocumentCreated;

        private void Build()
        {
            var model = (DataContext as DesignerModel)?.GalleryModel;
            var panel = new StackPanel { Margin = new Thickness(32), Background = System.Windows.Media.Brushes.White };
            if (model != null)
            {
                foreach (var group in model.Groups)
                {
                    panel.Children.Add(new TextBlock { Text = group.Title, FontSize = 16, Margin = new Thickness(0, 8, 0, 4) });
                    var items = new WrapPanel();
                    foreach (var item in group.Items)
                    {
                        // Tag carries the gallery item, so the shared click handler knows which
                        // item was picked.
                        var button = new Button { Content = item.Title, Tag = item, Margin = new Thickness(4), Padding = new Thickness(8) };
                        button.Click += Item_Click;
                        items.Children.Add(button);
                    }
                    panel.Children.Add(items);
                }
            }
            Content = new ScrollViewer { Content = panel };
        }

        private async void Item_Click(object sender, RoutedEventArgs e)
        {
            var designer = DataContext as DesignerModel;
            var item = (sender as Button).Tag as GalleryItem;
            // Only these two item kinds create or open anything; any other GalleryItem just raises
            // DocumentCreated.
            if (item is CodeGalleryItem<Document> codeItem)
            {
                var documentModel = new DocumentModel(designer.Container, codeItem.CreateDocument(), codeItem.Title);
                // Adding to DocumentModels first lets the window manager create the document's
                // window before the document becomes current.
                designer.DocumentModels.Add(documentModel);
                designer.DocumentModel = documentModel;
            }
            else if (item is FileGalleryItem fileItem)
            {
                await designer.FileModel.OpenSampleDocument(fileItem.FileUrl, fileItem.Title);
            }
            // For a file item this runs only after the awaited open has finished.
            DocumentCreated?.Invoke(this, EventArgs.Empty);
        }
    }
}
