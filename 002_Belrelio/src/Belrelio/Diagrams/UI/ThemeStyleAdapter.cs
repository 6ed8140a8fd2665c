/*
 * Feeds fill patterns to a list as small colored squares, one ColorRectView per fill, as
 * ThemeListAdapter does for its theme previews.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Belrelio.Core;
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.UI
{
  public class ThemeStyleAdapter : ListAdapter
  {
    public ThemeStyleAdapter(IList<FillPattern> list)
      :base((System.Collections.IList)list)
    {
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      if (convertView == null)
      {
        // Built in code rather than inflated. It is non-clickable, a centered 20dp square, with a
        // 50dp minimum height.
        convertView = new ColorRectView(parent.Context);
        convertView.Clickable = false;
        convertView.LayoutParameters = new LinearLayout.LayoutParams(AndroidConvert.Dp(20), AndroidConvert.Dp(20)) { Gravity = GravityFlags.Center };
        convertView.SetMinimumHeight(AndroidConvert.Dp(50));        
      }

      ((ColorRectView)convertView).Fill = (FillPattern)this[position];
      
      return convertView;
    }
  }
}
