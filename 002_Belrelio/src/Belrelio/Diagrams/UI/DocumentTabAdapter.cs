/*
 * Shows each open document as a tab with its title and a close button, and reports a close press
 * through CloseClick with the tab's position. Views are recycled, so the position goes into the
 * button's Tag on every bind, while the click handler is attached only when a view is first
 * inflated.
 */
using System;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Belrelio.Core;
using Belrelio.Drawing.UI;

namespace Belrelio.Diagrams.UI
{
	public class DocumentTabAdapter : ObservableListdapter<DocumentModel>
	{
		public Action<int> CloseClick { get; set; }

		public DocumentTabAdapter(IList<DocumentModel> docs)
			: base(docs)
		{
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			bool isNewView = false;
			if (convertView == null)
			{
				isNewView = true;
				convertView = View.Inflate(parent.Context, Resource.Layout.DocumentTab, null);
			}
			convertView.FindViewById<Android.Widget.TextView>(Resource.Id.TextView).Text = this[position].Title;
			BButton closeButton = convertView.FindViewById<BButton>(Resource.Id.ImageButton);
			closeButton.Tag = position;
			// Subscribing only on inflation keeps a recycled button from getting extra handlers
			// that would raise CloseClick several times per press.
			if (isNewView)
			{
				closeButton.Click += closeButton_Click;
			}
			return convertView;
		}

		void closeButton_Click(object sender, EventArgs e)
		{
			if (CloseClick != null)
			{
				CloseClick((int)((View)sender).Tag);
			}
		}
	}
}
