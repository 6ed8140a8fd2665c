/*
 * A list item view that inflates the FileItem layout and shows a FileOrFolder by putting its Name
 * into the layout's text view; callers set the image view's picture by resource id.
 */
using Android.Widget;
using Android.Util;
using Android.Content;
using Belrelio.Core;
using Android.Views;

namespace Android.Widget
{
	public class FileItemView : CustomView, IItemView<FileOrFolder>
	{
		private FileOrFolder val = null;

		public FileItemView (Context context, IAttributeSet attrs = null) : base (context, attrs) 
		{
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Core.Resource.Layout.FileItem;
		}

		public int IconId
		{
			get 
			{
				return FindViewById (Belrelio.Core.Resource.Id.ImageView).Id;
			}
			set
			{
				FindViewById<ImageView> (Belrelio.Core.Resource.Id.ImageView).SetImageResource (value);
			}
		}

		public FileOrFolder Value
		{
			get
			{
				return val;
			}
			set
			{
				// Value.Name is read right after the assignment, so a new value must not be null;
				// assigning the same object again does nothing.
				if (val != value)
				{
					val = value;
					FindViewById<TextView> (Belrelio.Core.Resource.Id.TextView).Text = Value.Name;
				}
			}
		}
	}
}
