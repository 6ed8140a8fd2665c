/*
 * Builds a vertical Android layout whose constructor adds a large "Recent" header and gives it a
 * minimum height.
 */
using Android.Util;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Text;
using Android.OS;
using Android.Net;
using Android.Views;

namespace Belrelio.Diagrams.UI
{
	public class RecentView : LinearLayout
	{
		public RecentView(Context context) : base(context)
		{
			Initialize();
		}
		private void Initialize()
		{

			Orientation = Orientation.Vertical;

			// Add header
			this.AddView(new TextView(this.Context) { Text = "Recent", TextSize = 30 });

			// The minimum height is in raw pixels, so it looks shorter on denser screens.
			this.SetMinimumHeight(300);
		}
    }
}
