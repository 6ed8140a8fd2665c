/*
 * Lists document themes. Each row shows the theme name beside a horizontal strip of fills taken
 * from its first styles.
 */
using Belrelio.Core;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
  public class ThemeListAdapter : ListAdapter
  {
    public ThemeListAdapter(IList<DocumentTheme> list)
      :base((System.Collections.IList)list)
    {
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      // Height and padding are set only on inflation; recycled rows keep them.
      if (convertView == null)
      {
        convertView = View.Inflate(parent.Context, Resource.Layout.DocumentTheme, null);
        convertView.SetMinimumHeight(AndroidConvert.Dp(50));
        convertView.SetPadding(AndroidConvert.Dp(10), AndroidConvert.Dp(10), AndroidConvert.Dp(10), AndroidConvert.Dp(10));
      }

      var list = convertView.FindViewById<HListView>(Resource.Id.ThemeListView);
      var theme = (DocumentTheme)this[position];
      // Take(5) yields at most five fills, fewer when the theme has fewer styles; three styles
      // give three swatches.
      var fills = theme.Styles.Take(5).Select(e => e.Fill).ToArray();
      // A fresh inner adapter is set on every bind, because a recycled row may have shown another
      // theme.
      list.Adapter = new ThemeStyleAdapter(fills);
      convertView.FindViewById<TextView>(Resource.Id.ThemeTextView).Text = theme.Name;

      return convertView;
    }
  }
}
