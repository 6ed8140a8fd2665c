/*
 * Adapts a list of Page objects for a tab strip, showing each page's Name in a PageTab layout and
 * reusing views the list hands back.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Belrelio.Core;

namespace Belrelio.Diagrams.UI
{
  public class PageTabAdapter : ObservableListdapter<Page>
  {
    public PageTabAdapter(IList<Page> pages)
      : base(pages)
    {
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      // Inflates only when no view is offered for reuse; a recycled view just gets its text
      // replaced.
      if (convertView == null)
        convertView = View.Inflate(parent.Context, Resource.Layout.PageTab, null);

      convertView.FindViewById<TextView>(Resource.Id.TextView).Text = this[position].Name;

      return convertView;
    }
  }
}
