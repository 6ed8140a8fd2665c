using Belrelio.Core;
using Belrelio.Drawing;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents adapter for the document tree view
	/// </summary>
	public class DocumentTreeAdapter : ObservableListAdapter<IElementOutline, TreeViewElementView>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="documentModel">Document Model</param>
		public DocumentTreeAdapter(DocumentModel documentModel) : base(documentModel.OutlineService.Outlines)
		{
			DocumentModel = documentModel;
		}

		/// <summary>
		/// Gets and sets DocumentModel
		/// </summary>
		public DocumentModel DocumentModel { get; private set; }

		/// <summary>
		/// Sets up the view
		/// </summary>
		/// <param name="view">View</param>
		/// <param name="pos">Position in the outline collection</param>
		public override void SetupView(TreeViewElementView view, int pos)
		{
			// Each outline level indents the row by 20 dp, so level 2 gets 40 dp of left padding.
			// The view's Value must already be set when this runs.
			view.SetPadding(view.Value.OutlineLevel*AndroidConvert.Dp(20),0,0,0);
			view.DocumentModel = DocumentModel;
		}

		/// <summary>
		/// Notification that the data has changed
		/// </summary>
		public override void NotifyDataSetChanged()
		{
			// The base behaviour is kept unchanged.
			base.NotifyDataSetChanged();
		}
		protected override TreeViewElementView CreateView(Context context, int pos)
		{
			return new TreeViewElementView(context);
		}

	}
}
