/*
 * Shows the document outline in a list by keeping a DocumentTreeAdapter in step with the current
 * document. When the panel's designer model changes, the view moves its PropertyChanged
 * subscription to the new model and takes that model's DocumentModel. After that, a DocumentModel
 * change on the designer or an "Outlines" change on the document's outline service rebuilds the
 * adapter. Handlers are removed from the old object before the new one is stored, so only one
 * designer and one outline service are watched at a time.
 */
using System.ComponentModel;
using Android.Content;
using Android.Util;
using Belrelio;
using Belrelio.Core;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;

namespace Android.Widget
{
	public class DocumentTreeView : PanelBase
	{
		DocumentTreeAdapter documentTreeAdapter;
		DesignerModel designerModel;
		DocumentModel documentModel;

		public DocumentTreeView(Context context, PanelControl panel, IAttributeSet attrs = null) : base(context, panel, attrs)
		{
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.DocumentTreeView;
		}

		public DocumentTreeAdapter DocumentTreeAdapter
		{
			get { return documentTreeAdapter; }
			set
			{
				if (documentTreeAdapter != value)
				{
					if (documentTreeAdapter != null)
					{
						// Empties the outgoing adapter's List before the adapter is replaced.
						documentTreeAdapter.List = null;
					}
					documentTreeAdapter = value;
					RaisePropertyChanged(nameof(DocumentTreeAdapter));
				}
			}
		}

		protected override void OnDesignerModelChanged()
		{
			base.OnDesignerModelChanged();
			if (designerModel != null)
			{
				designerModel.PropertyChanged -= designerModel_PropertyChanged;
			}
			// The field remembers the previously watched designer, so its handler can still be
			// removed after the base class has switched DesignerModel.
			designerModel = DesignerModel;
			if (designerModel != null)
			{
				designerModel.PropertyChanged += designerModel_PropertyChanged;
				DocumentModel = designerModel.DocumentModel;
			}
			else
			{
				DocumentModel = null;
			}
		}

		public DocumentModel DocumentModel
		{
			get { return documentModel; }
			set
			{
				if (documentModel != value)
				{
					if (documentModel != null)
					{
						documentModel.OutlineService.PropertyChanged -= OutlineService_PropertyChanged;
					}
					documentModel = value;
					if (documentModel != null)
					{
						documentModel.OutlineService.PropertyChanged += OutlineService_PropertyChanged;
						DocumentTreeAdapter = new DocumentTreeAdapter(DesignerModel.DocumentModel);
					}
					else
					{
						// Assigns the field directly, so the setter's List clearing and change
						// notification are bypassed here.
						documentTreeAdapter = null;
					}
					RaisePropertyChanged(nameof(DocumentModel));
				}
			}
		}

		private void OutlineService_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a change to the outline list rebuilds the adapter; other outline service
			// properties are ignored.
			if (e.PropertyName == "Outlines")
			{
				DocumentTreeAdapter = new DocumentTreeAdapter(DesignerModel.DocumentModel);
			}
		}

		private void designerModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "DocumentModel")
			{
				DocumentModel = DesignerModel.DocumentModel;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Going through the setter clears the current adapter's List before it is
				// released.
				DocumentTreeAdapter = null;
			}
			base.Dispose(disposing);
		}

		BListView docTreeView
		{
			get { return FindViewById<BListView>(Belrelio.Diagrams.UI.Resource.Id.docTreeView); }
		}
	}
}
