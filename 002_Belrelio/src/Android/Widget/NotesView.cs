/*
 * Panel whose only behaviour of its own is choosing the NotesView layout resource; everything else
 * comes from PanelBase.
 */
using System;
using Android.Content;
using Android.Util;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;

namespace Android.Widget
{
	public class NotesView : PanelBase
	{
		public NotesView(Context context, PanelControl panel, IAttributeSet attrs = null) : base(context, panel, attrs)
		{
		}

		public NotesView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override int GetLayoutResourceId()
		{
			return Belrelio.Diagrams.UI.Resource.Layout.NotesView;
		}
	}
}
