/*
 * A plain Android View with no added behaviour beyond the context-and-attributes constructor.
 */
using Android.Views;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public class MenuItem : Android.Views.View
	{
		public MenuItem (Context context, IAttributeSet attrs = null) : base(context, attrs)
		{
			
		}
	}
}
