/*
 * Keeps a tree view of drawing elements in step with the selection of whichever document model the
 * UI currently shows. DocumentTreeModel follows the UI's CurrentModel, moves its SelectionChanged
 * subscription to the new model and hands out one cached ElementTreeWrapper per element. Each
 * wrapper exposes IsSelected in both directions: setting it adds or removes the element in the
 * selection service, and a selection change makes every cached wrapper re-read its state.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Core;
using Belrelio.Diagrams;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using Belrelio.Framework;
using Belrelio.Framework.Composition;
using Belrelio.Framework.Configuration;
using Belrelio.Framework.Helpers;
using Belrelio.Framework.Live;

namespace Belrelio.Drawing.UI
{
    public class ElementTreeWrapper : Observable
    {
        public ElementTreeWrapper(DocumentTreeModel model, IDrawingElement element)
        {
            Model = model;
            Element = element;

            UpdateIsSelected();
        }

        private Boolean isSelected;

        public DocumentTreeModel Model { get; private set; }

        public IDrawingElement Element { get; private set; }

        public Boolean IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Changes are ignored while no document model is attached. The field is updated
                // before Select is called, so if Select raises SelectionChanged synchronously, the
                // resulting UpdateIsSelected finds no difference and raises no second
                // notification.
                if (isSelected != value && Model.DocumentModel != null)
                {
                    isSelected = value;

                    if (value)
                    {
                        Model.DocumentModel.SelectionService.Select(Element, SelectionMode.Add);
                    }
                    else
                    {
                        Model.DocumentModel.SelectionService.Select(Element, SelectionMode.Remove);
                    }

                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Pulls the state from the selection service and raises IsSelected only when it differs
        /// from the cached field, without writing back to the selection.
        /// </summary>
        private void UpdateIsSelected()
        {
            if (Model.DocumentModel != null)
            {
                var isCurrentSelected = Model.DocumentModel.SelectionService.Selection.Contains(Element);
                if (isCurrentSelected != isSelected)
                {
                    isSelected = isCurrentSelected;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        internal void Update()
        {
            UpdateIsSelected();
        }
    }

    public class DocumentTreeModel : NavigationModel
    {
        public DocumentTreeModel(IContainer container)
            : base(container)
        {
            Title = LocalizationManager.GetString("Models", "DocumentTree", "Objects");

            // CurrentModel may not be a document model; in that case the as-cast leaves
            // DocumentModel null, and wrapper selection changes are ignored.
            DocumentModel = UI.CurrentModel as DocumentModelBase;

            (UI as INotifyPropertyChanged).PropertyChanged += UI_PropertyChanged;
        }

        void UI_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentModel")
            {
                DocumentModel = UI.CurrentModel as DocumentModelBase;
            }
        }

        public class Link : ModelLink<DocumentTreeModel>
        {
        }

        private DocumentModelBase documentModel;

        public DocumentModelBase DocumentModel
        {
            get
            {
                return documentModel;
            }
            private set
            {
                // The handler is detached from the old selection service before it is attached to
                // the new one, so events from a document that is no longer shown do not reach this
                // model.
                if (documentModel != value)
                {
                    if (documentModel != null)
                    {
                        documentModel.SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
                    }

                    documentModel = value;

                    if (documentModel != null)
                    {
                        documentModel.SelectionService.SelectionChanged += SelectionService_SelectionChanged;
                    }

                    // Cached wrappers belong to the previous document, so they are dropped and
                    // GetWrapper creates fresh ones for the new document.
                    wrappers.Clear();

                    RaisePropertyChanged("DocumentModel");
                    UpdateCommands();
                }
            }
        }

        private void SelectionService_SelectionChanged(Object sender, EventArgs e)
        {
            UpdateWrappers();

            UpdateCommands();
        }

        private Dictionary<IDrawingElement, ElementTreeWrapper> wrappers = new Dictionary<IDrawingElement, ElementTreeWrapper>();

        /// <summary>
        /// Returns the cached wrapper for an element, creating it on first request; only wrappers
        /// created here are refreshed on selection changes.
        /// </summary>
        public ElementTreeWrapper GetWrapper(IDrawingElement element)
        {
            return wrappers.GetOrCreate(element, e => new ElementTreeWrapper(this, e));
        }

        private void UpdateWrappers()
        {
            foreach (var wrapper in wrappers.Values)
            {
                wrapper.Update();
            }
        }
    }
}
