/*
 * Mirrors the designer's open documents into document windows of a dock site, and keeps the active
 * window and the designer's current document on the same document. Each window carries its
 * DocumentModel in Tag, and every handler uses that to map a window back to its document. Adding a
 * document creates and activates a window. Activating a window makes its document current, and a
 * change of the current document activates its window. Closing runs in two steps: the closing
 * event may cancel on unsaved changes, and only after the windows have closed are their documents
 * closed in the file model.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;

namespace Belrelio.Animations.UI
{
    /// <summary>
    /// Keeps one document window of the dock site per open animation, and the designer's current document in
    /// step with the active window.
    /// </summary>
    public class DesignerMdiManager
    {
        public DesignerMdiManager(DesignerModel model, DockSite dockSite)
        {
            Model = model;
            DockSite = dockSite;

            // The handlers are attached before windows are created for the existing documents, so
            // activating those windows already updates the designer's current document.
            Model.DocumentModels.CollectionChanged += DocumentModels_CollectionChanged;
            Model.PropertyChanged += Model_PropertyChanged;
            DockSite.WindowActivated += DockSite_WindowActivated;
            DockSite.WindowsClosing += DockSite_WindowsClosing;
            DockSite.WindowsClosed += DockSite_WindowsClosed;

            // Documents already open when the manager is built get their windows here; later ones
            // arrive through the collection event.
            foreach (DocumentModel document in Model.DocumentModels)
            {
                CreateWindow(document);
            }
        }

        public DesignerModel Model { get; private set; }

        public DockSite DockSite { get; private set; }

        private async void DockSite_WindowsClosed(object sender, DockingWindowsEventArgs e)
        {
            foreach (object wnd in e.Windows)
            {
                DocumentModel model = (wnd as FrameworkElement).Tag as DocumentModel;
                if (model == null) continue;
                // Documents are closed one after another, each awaited before the next; the
                // handler is async void, so the dock site does not wait for these closes.
                await Model.FileModel.CloseDocument(model, false);
            }
        }

        private void DockSite_WindowsClosing(object sender, DockingWindowsEventArgs e)
        {
            foreach (object wnd in e.Windows)
            {
                DocumentModel model = (wnd as FrameworkElement).Tag as DocumentModel;
                if (model == null) continue;
                // Only changed documents ask; Cancel keeps the windows open.
                if (model.IsDocumentModified && !e.Cancel)
                    e.Cancel = MessageBox.Show(LocalizationService.Current.GetString("File", "Modified",
                        "Document is modified. All changes will be lost"), "Animator", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel;
            }
        }

        private void DockSite_WindowActivated(object sender, DockingWindowEventArgs e)
        {
            // A window whose Tag is not a DocumentModel leaves the current document unchanged.
            DocumentModel model = e.Window.Tag as DocumentModel;
            if (model != null)
                Model.DocumentModel = model;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the current document is acted on; other property changes are
            // ignored.
            if (e.PropertyName == "DocumentModel")
                SetActiveWindow(Model.DocumentModel);
        }

        private void DocumentModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are handled, and only the first added item of the change gets a
            // window.
            if (e.Action == NotifyCollectionChangedAction.Add)
                CreateWindow(e.NewItems[0] as DocumentModel);
        }

        private void CreateWindow(DocumentModel docModel)
        {
            // Tag is the key every handler matches on, and DataContext lets the title binding
            // below read the document's Title.
            var wnd = new DocumentWindow(DockSite) { DataContext = docModel, Tag = docModel };
            // The tab title follows the document's Title.
            wnd.SetBinding(DockingWindow.TitleProperty, "Title");
            wnd.Content = new DocumentControl { DataContext = docModel };
            // Activating the new window raises WindowActivated, which makes the new document the
            // designer's current one.
            wnd.Activate();
        }

        private void SetActiveWindow(DocumentModel docModel)
        {
            foreach (var window in DockSite.DocumentWindows)
            {
                // Tag is compared by reference; if no window holds the document, the active window
                // stays as it is.
                if (window.Tag == docModel)
                {
                    window.Activate();
                    return;
                }
            }
        }
    }
}
