/*
 * Item view that holds one ToolboxCategory as its Value for the IItemView contract. Setting a
 * different category raises a change notification so the layout bindings can refresh, and equal
 * values are ignored.
 */
using Android.Content;
using Android.Widget;
using Belrelio.Core;
using Belrelio.Drawing;

namespace Android.Widget
{
	public class ToolboxSingleCategoryView : BCustomView, IItemView<ToolboxCategory>
	{
		ToolboxCategory category;


		public ToolboxSingleCategoryView(Context context, Android.Util.IAttributeSet attrs = null) : base(context, attrs)
		{
		}

		public ToolboxCategory Value
		{
			get
			{
				return category;
			}
			set
			{
				if (category != value)
				{
					category = value;
					RaisePropertyChanged(nameof(Value));
				}
			}
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.ToolboxSingleCategoryView;
		}

		TextBox textBox
		{
			get { return FindViewById<TextBox>(Belrelio.Diagrams.UI.Resource.Id.TextBox); }
		}
	}
}
