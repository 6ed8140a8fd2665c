/*
 * Keeps a docking site's document windows in step with a designer model's list of open documents
 * and with its active document. The constructor subscribes to the model's collection and property
 * changes and to the dock site's activation and closing events. It then builds a window for each
 * document already present. Each window stores its document in Tag, and every handler uses that to
 * map a window back to its document. Activation flows both ways, and closing first asks for
 * confirmation on modified documents before the file model closes them.
 */
using Belrelio.Diagrams.UI;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using System.Windows;

namespace Belrelio.Diagrams
{
    public class DesignerMdiManager
    {
        public DesignerMdiManager(DesignerModel model, ActiproSoftware.Windows.Controls.Docking.DockSite dockSite)
        {
            Model = model;
            DockSite = dockSite;

            Model.DocumentModels.CollectionChanged += DocumentModels_CollectionChanged;
            Model.PropertyChanged += Model_PropertyChanged;
            DockSite.WindowActivated += DockSite_WindowActivated;
            dockSite.WindowsClosing += DockSite_WindowsClosing;
            dockSite.WindowsClosed += DockSite_WindowsClosed;

            // Subscriptions are made first so that later additions get windows, while documents
            // already in the list are covered here.
            InitWindows();
        }

        /// <summary>
        /// Specifies what has to be done when some windows have been closed
        /// </summary>
        private async void DockSite_WindowsClosed(object sender, ActiproSoftware.Windows.Controls.Docking.DockingWindowsEventArgs e)
        {
            foreach (Object wnd in e.Windows)
            {
                DocumentModel model = (wnd as FrameworkElement).Tag as DocumentModel;
                if (model == null) continue;
                // Each close is awaited before the next starts, and windows whose Tag holds no
                // document are skipped.
                await Model.FileModel.CloseDocument(model, false);
            }
        }

        /// <summary>
        /// Specifies what has to be done when some windows closing process has been started
        /// </summary>
        private void DockSite_WindowsClosing(object sender, ActiproSoftware.Windows.Controls.Docking.DockingWindowsEventArgs e)
        {
            foreach (Object wnd in e.Windows)
            {                
                DocumentModel model = (wnd as FrameworkElement).Tag as DocumentModel;
                if (model == null) continue;
                // Once one prompt is cancelled, e.Cancel stays true, so no further prompts appear
                // and the whole batch of windows stays open.
                if(model.IsDocumentModified && !e.Cancel)
                    e.Cancel = MessageBox.Show(LocalizationService.Current.GetString("File", "Modified",
                        "Document is modified. All changes will be lost"), "Grapholite", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel;
            }
        }
        private void DockSite_WindowActivated(object sender, ActiproSoftware.Windows.Controls.Docking.DockingWindowEventArgs e)
        {
            DocumentModel model = (e.Window as FrameworkElement).Tag as DocumentModel;
            // A window without a document in Tag leaves the model's active document unchanged.
            if (model != null)
                Model.DocumentModel = model;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The match is on the literal property name, so renaming that property stops window
            // activation from following the model.
            if (e.PropertyName == "DocumentModel")
                SetActiveWindow(Model.DocumentModel);
        }

        private void DocumentModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first item of an Add notification gets a window, and other actions
                    // create or remove nothing here.
                    CreateWindow(e.NewItems[0] as DocumentModel);
                    //add new window
                    break;
            }
        }

        public DesignerModel Model
        {
            get;
            private set;
        }

        public ActiproSoftware.Windows.Controls.Docking.DockSite DockSite
        {
            get;
            private set;
        }

        private void InitWindows()
        {
            foreach (DocumentModel model in Model.DocumentModels)
            {

                CreateWindow(model);
            }
        }
               

        private void CreateWindow(DocumentModel docModel)
        {
            var documentControl = new DocumentControl();
            documentControl.DataContext = docModel;
            // Tag holds the same document as DataContext, and the closing and activation handlers
            // read it back from there.
            var wnd = new ActiproSoftware.Windows.Controls.Docking.DocumentWindow(this.DockSite)
            { DataContext = docModel, Tag = docModel };
            // The binding path resolves against the window's DataContext, so the title follows the
            // document's Title.
            wnd.SetBinding(ActiproSoftware.Windows.Controls.Docking.DocumentWindow.TitleProperty, "Title");
            wnd.Content = documentControl;
            
            wnd.Activate();
        }

        private void RemoveWindow()
        {
        }

        private void SetActiveWindow(DocumentModel docModel)
        {
            foreach (var  window in DockSite.DocumentWindows)
            {
                // Matching is by reference, so a document with no window leaves the active window
                // as it was.
                if (window.Tag == docModel)
                {
                    window.Activate();
                    return;
                }
            }
        }
    }
}
