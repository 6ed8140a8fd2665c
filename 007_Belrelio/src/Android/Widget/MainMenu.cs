/*
 * An Android view group whose layout pass is empty, so any children it holds are never positioned.
 */
using Android.Views;
using Android.Util;
using Android.Content;

namespace Android.Widget
{
	public class MainMenu : ViewGroup
	{
		public MainMenu (Context context, IAttributeSet attrs  = null) : base (context, attrs)
		{
			
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{

		}


	}
}
