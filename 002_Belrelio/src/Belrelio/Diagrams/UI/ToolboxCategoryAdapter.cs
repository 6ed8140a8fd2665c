/*
 * Binds a list of toolbox categories to ToolboxCategoryView rows and reuses recycled views. It
 * keeps a set of expanded row positions, so a row's open or closed state survives recycling. Taps
 * and drags inside a row are passed out through the ItemClick and DragItem delegates, with each
 * tap turned into screen coordinates.
 */
using Android.Views;
using Belrelio.Core;
using Belrelio.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.Widget;
using Android.Graphics;
using Belrelio.Drawing.UI;
using Android.Widget;

namespace Belrelio.Diagrams.UI
{
    public class ToolboxCategoryAdapter : ListAdapter<ToolboxCategory, Android.Widget.ToolboxCategoryView>
    {
        public bool ShowHeader { get; set; } = true;
        /// <summary>
        /// Positions of the expanded categories. The constructor seeds position 0 into the fresh
        /// set, so the first category starts open.
        /// </summary>
        HashSet<int> openned = new HashSet<int>();
        public ToolboxCategoryAdapter(IList<ToolboxCategory> list, DesignerModel designerModel, bool showHeader) : base(list)
        {
            DesignerModel = designerModel;
            ShowHeader = showHeader;

            if (openned.Count == 0)
            {
                openned.Add(0);
            }
        }
        public DesignerModel DesignerModel { get; private set; }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
                convertView = new Android.Widget.ToolboxCategoryView(parent.Context, DesignerModel);

            Android.Widget.ToolboxCategoryView view = (Android.Widget.ToolboxCategoryView)convertView;
            view.Openned = openned.Contains(position);
            view.ShowHeader = ShowHeader;
            view.Value = this[position];

            // The handlers are reassigned on every bind, so a recycled view reports the position
            // it shows now, not the one it was first built for.
            view.GroupOpen = (open) =>
            {
                if (open)
                    openned.Add(position);
                else
                    openned.Remove(position);
            };
            view.ElementSelected = (el, v) =>
            {
                // GetLocationOnScreen fills the array with x, then y, in screen pixels.
                int[] location = new int[2];
                v.GetLocationOnScreen(location);

                ItemClick?.Invoke(el, new Vector2D(location[0], location[1]));
            };
            view.DragItem = (v, item) =>
            {
                DragItem?.Invoke(v, item);
            };
            return convertView;
        }

        public Action<ToolboxItem, Vector2D> ItemClick;
        public Action<ToolboxItemView, ToolboxItem> DragItem;
    }
}
