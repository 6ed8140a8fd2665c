/*
 * Lists line caps, each drawn by a LineCapView that is recycled when Android passes one back and
 * is otherwise created from the parent's context. The adapter's Start flag is copied to every view
 * it binds.
 */
using System.Collections.Generic;
using Android.Views;
using Belrelio.Core;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
	public class LineCapAdapter : ListAdapter
	{
		public LineCapAdapter(IList<LineCap> list, bool start)
			: base((System.Collections.IList)list)
		{
			Start = start;
		}

		public bool Start { get; private set; }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			if (convertView == null)
			{
				convertView = new Android.Widget.LineCapView(parent.Context, null);
			}

			(convertView as Android.Widget.LineCapView).LineCap = this[position] as LineCap;
			(convertView as Android.Widget.LineCapView).Start = Start;

			return convertView;
		}
	}
}
