using System.Collections.Generic;
using Belrelio.Core;
using Belrelio.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

namespace Belrelio.Diagrams.UI
{
	/// <summary>
	/// Represents font list adapter
	/// </summary>
	public class FontListAdapter : ListAdapter<string>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="list">List of fonts</param>
		public FontListAdapter(IList<string> list) : base(list)
		{
			// TextSize is set to 15 dp, the same size used to build the preview font below, so
			// each entry's typeface and text size agree.
			TextSize = AndroidConvert.Dp (15);
		}

		/// <summary>
		/// Gets the View associated with the specific position in the list
		/// </summary>
	    public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
	    {
	        var view = base.GetView(position, convertView, parent) as TextView;
	        // Each entry is shown in its own font. If the font cannot be resolved to a typeface,
	        // the view's default face is kept.
	        var font = GraphicsConverters.AsTypeface(new Font(List[position], AndroidConvert.Dp(15), false, false));
	        if (font != null)
	        {
	            view.SetTypeface(font, TypefaceStyle.Normal);
	        }
	        return view;
	    }
	}
}
