/*
 * Keeps a tree view's per-element selection flags in step with the current document's selection
 * service, in both directions. DocumentTreeModel follows the parent designer's DocumentModel,
 * moves its SelectionChanged subscription to each new document and drops the cached wrappers.
 * GetWrapper creates wrappers on demand and caches one per element. On each selection change,
 * every cached wrapper re-reads whether its element is selected. Setting a wrapper's IsSelected
 * pushes an Add or a Remove into the selection service.
 */
using Belrelio.Drawing.Connections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrelio.Drawing.UI
{
    public class DocumentTreeModel<TDesignerModel, TDocumentModel> : ChildViewModel<TDesignerModel>
        where TDesignerModel : DesignerModelBase<TDocumentModel> 
        where TDocumentModel : DocumentModelBase
    {
        private TDocumentModel documentModel;
        /// <summary>
        /// Holds one wrapper per element, so repeated lookups return the same instance. It is
        /// cleared whenever the document changes, because wrappers keep the old document's
        /// selection service.
        /// </summary>
        private Dictionary<IDrawingElement, ElementTreeWrapper> wrappers = new Dictionary<IDrawingElement, ElementTreeWrapper>();

        public DocumentTreeModel(IContainer container,TDesignerModel parent)
            : base(container, parent)
        {
            // Takes the document the parent already has; later replacements arrive through the
            // PropertyChanged handler.
            this.DocumentModel = this.ParentModel.DocumentModel;
            this.ParentModel.PropertyChanged += ParentModel_PropertyChanged;
        }

        private void ParentModel_PropertyChanged(object sender,PropertyChangedEventArgs e)
        {
            if (e.PropertyName=="DocumentModel")
            {
                this.DocumentModel = this.ParentModel.DocumentModel;
            }
        }

        public TDocumentModel DocumentModel
        {
            get {
                return documentModel;
            }
            private set
            {
                if (this.documentModel != value)
                {
                    // Unsubscribes from the old document so its selection events stop updating
                    // this model.
                    if (documentModel!=null)
                    {
                        documentModel.SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
                    }
                    documentModel = value;
                    if (documentModel!=null)
                    {
                        documentModel.SelectionService.SelectionChanged += SelectionService_SelectionChanged;
                    }
                    wrappers.Clear();

                    RaisePropertyChanged("DocumentModel");
                    UpdateCommands();
                }
            }
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            UpdateWrappers();
            UpdateCommands();
        }

        public ElementTreeWrapper GetWrapper(IDrawingElement element)
        {
            // Returns the cached wrapper, or on first request builds one bound to the current
            // document's selection service.
            return wrappers.GetOrCreate(element, e => new ElementTreeWrapper(this.DocumentModel.SelectionService, e));
        }

        private void UpdateWrappers()
        {
            foreach (ElementTreeWrapper wrapper in wrappers.Values)
            {
                wrapper.Update();
            }
        }
    }

    public class ElementTreeWrapper:Observable
    {
        private bool isSelected;

        public ElementTreeWrapper(SelectionService selectionService, IDrawingElement element)
        {
            this.SelectionService = selectionService;
            this.Element = element;
            // isSelected starts false, so an IsSelected change is raised here only if the element
            // is already selected.
            UpdateIsSelected();
        }

        private void UpdateIsSelected()
        {
            bool newIsSelected = SelectionService.Selection.Contains(Element);
            if (newIsSelected!=isSelected)
            {
                isSelected = newIsSelected;
                RaisePropertyChanged("IsSelected");
            }
        }

        public SelectionService SelectionService
        {
            get;
            private set; 
        }

        public IDrawingElement Element 
        {
            get;private set; 
        }
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    // The field is set before Select is called. If the selection service reports
                    // the change back through Update, the re-read value already matches and no
                    // second event is raised.
                    isSelected = value;
                    if (value)
                    {
                        SelectionService.Select(Element, SelectionMode.Add);
                    }
                    else
                    {
                        SelectionService.Select(Element, SelectionMode.Remove);
                    }
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Called by DocumentTreeModel after each selection change.
        /// </summary>
        internal void Update()
        {
            UpdateIsSelected();
        }
    }
}
