/*
 * Stacks one section per gallery group, each inflated from a layout that holds a title and a
 * GalleryGrid, and relays the grids' OpenFile and OpenDocument calls to this view's own callbacks.
 * Assigning a new Groups list rebuilds every section.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Belrelio.Drawing.UI;
using Belrelio.Diagrams.UI;

namespace Android.Widget
{
    public class GalleryView : BLinearLayout
    {
        public GalleryView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {            
        }

        List<GalleryGroup> groups;
        public List<GalleryGroup> Groups
        {
            get
            {
                return groups;
            }
            set
            {
                // Only a new list reference triggers a rebuild; adding to the same list leaves the
                // sections unchanged.
                if (groups != value)
                {
                    groups = value;
                    RaisePropertyChanged("Groups");
                    BuildGridLayout();
                }
            }
        }

        private void BuildGridLayout()
        {
            RemoveAllViews();

            // A null list leaves the view empty after the clear above.
            if (Groups != null)
            {
                foreach (var item in Groups)
                {
                    var view = View.Inflate(Context, Belrelio.Diagrams.UI.Resource.Layout.GalleryGroup, null);

                    TextView textView = view.FindViewById<TextView>(Belrelio.Diagrams.UI.Resource.Id.TextView);
                    textView.Text = item.Title;

                    GalleryGrid galleryGrid = view.FindViewById<GalleryGrid>(Belrelio.Diagrams.UI.Resource.Id.GalleryGrid);
                    galleryGrid.Group = item;

                    // These lambdas read this view's callbacks when a tile is tapped, so handlers
                    // assigned after Groups still receive the events.
                    galleryGrid.OpenFile = (title, fileName) =>
                    {
                        OpenFile?.Invoke(title, fileName);
                    };

                    galleryGrid.OpenDocument = (title, doc) =>
                    {
                        OpenDocument?.Invoke(title, doc);
                    };

                    AddView(view);
                }
            }

            Invalidate();
        }

        public Action<string, string> OpenFile;
        public Action<string, Belrelio.Diagrams.Document> OpenDocument;
    }
}
