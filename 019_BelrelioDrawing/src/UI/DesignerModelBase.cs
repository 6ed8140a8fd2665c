/*
 * Base for designers that hold several open document models. It keeps a collection of documents
 * and tracks one of them as the active document. It also resolves the features service from the
 * container when constructed.
 */
using System.Collections.ObjectModel;

namespace Belrelio.Drawing.UI
{
    /// <summary>
    /// Provides a specialized version of <see cref="CompositeViewModel"/>
    /// for designers that manage a set of document models.
    /// </summary>
    public abstract class DesignerModelBase<TDocumentModel> : CompositeViewModel where TDocumentModel: ViewModel
    {
        private TDocumentModel documentModel;

        private ObservableCollection<TDocumentModel> documentModels = new ObservableCollection<TDocumentModel>();

        public DesignerModelBase(IContainer container) : base(container)
        {
            Features = Container.Resolve<IFeaturesService>();
        }

        public IFeaturesService Features { get; private set; }

        public TDocumentModel DocumentModel
        {
            get
            {
                return documentModel;
            }

            set
            {
                // Assigning the instance already held does nothing, so commands are not refreshed
                // and no events fire; UpdateCommands runs before the notifications, so listeners
                // see command state that matches the new document.
                if (documentModel != value)
                {
                    this.documentModel = value;

                    UpdateCommands();

                    this.RaisePropertyChanged(nameof(DocumentModel));
                    // IsDocumentActive is computed from DocumentModel, so it must be announced
                    // here; assigning null turns it false.
                    this.RaisePropertyChanged(nameof(IsDocumentActive));
                }
            }
        }
        
        public ObservableCollection<TDocumentModel> DocumentModels
        {
            get
            {
                return this.documentModels;
            }
        }
        
        public bool IsDocumentActive
        {
            get
            {
                return this.DocumentModel != null;
            }
        }
    }
}
