namespace Belrelio.Drawing.UI
{
    using System.Windows.Browser;

    /// <summary>
    /// Base class for models with document support.
    /// </summary>
    [ScriptableType]
    public abstract class DesignerModelBase : NavigationModel
    {
        /// <summary>
        /// The diagram model associated with designer.
        /// </summary>
        private DocumentModelBase documentModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerModelBase"/> class.
        /// </summary>
        /// <param name="container">
        /// The <see cref="IContainer"/> associated with view-model
        /// </param>
        public DesignerModelBase(IContainer container)
            : base(container)
        {
            // The UI service is assumed to be a TabbbedUIServiceBase; any other type makes the
            // cast null and the subscription throw.
            var service = this.UI as TabbbedUIServiceBase;
            service.PropertyChanged += this.DesignerViewModel_PropertyChanged;
        }

        /// <summary>
        /// Gets the document model associated with designer. 
        /// </summary>
        /// <value>
        /// The diagram model.
        /// </value>
        public DocumentModelBase DocumentModel
        {
            get
            {
                return this.documentModel;
            }

            private set
            {
                if (this.documentModel != value)
                {
                    // Commands are refreshed before notifications so bound controls read
                    // up-to-date command state.
                    this.documentModel = value;
                    this.UpdateCommands();
                    this.RaisePropertyChanged("DocumentModel");
                    // IsDocumentActive is derived from DocumentModel, so it is raised with it.
                    this.RaisePropertyChanged("IsDocumentActive");
                }
            }
        }

        /// <summary>
        /// Gets if diagram model is not null. 
        /// </summary>
        /// <value>
        /// <c>true</c> if documentModel is not null; otherwise, <c>false</c>.
        /// </value>
        public bool IsDocumentActive
        {
            get
            {
                return this.DocumentModel != null;
            }
        }

        /// <summary>
        /// Determines whether there exists any modified documents.
        /// </summary>
        /// <returns>Returns true if existss at least one modified document; otherwise, false.</returns>
        [ScriptableMember]
        public bool HasModifiedDocuments()
        {
            var tabbedService = this.UI as TabbbedUIServiceBase;
            // Every open tab is checked, not only the active one; tabs holding other model types
            // are ignored.
            foreach (var tab in tabbedService.Tabs)
            {
                var documentModel = tab.Model as DocumentModelBase;
                if (documentModel != null && documentModel.IsDocumentModified)
                {
                    return true;
                }
            }

            return false;
        }

        private void DesignerViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentModel")
            {
                // A tab whose model is not a document sets DocumentModel to null.
                this.DocumentModel = this.UI.CurrentModel as DocumentModelBase;
            }
        }
    }
}
