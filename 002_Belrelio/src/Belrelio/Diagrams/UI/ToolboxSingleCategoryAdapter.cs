using System.Collections.Generic;
using Belrelio.Core;
using Belrelio.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Belrelio.Drawing.UI;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents the toolbox items adapter which contains only one category
	/// </summary>
	public class ToolboxSingleCategoryAdapter : ObservableListAdapter<ToolboxCategory, ToolboxSingleCategoryView>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ToolboxSingleCategoryAdapter"/> class.
		/// </summary>
		public ToolboxSingleCategoryAdapter(IList<ToolboxCategory> groups) : base(groups)
		{
		}

		/// <summary>
		/// Sets up the view
		/// </summary>
		public override void SetupView(ToolboxSingleCategoryView view, int pos)
		{
		}
		protected override ToolboxSingleCategoryView CreateView(Context context, int pos)
		{
			var view = new ToolboxSingleCategoryView(context, null);
			// The view serves as its own binding model.
			view.DataContext.Model = view;
			// The view is made focusable.
			view.Focusable = true;
			return view;
		}

	}
}
