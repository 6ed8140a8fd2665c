/*
 * List adapter for menus: a private visitor turns each MenuItemBase into a row, dispatching on the
 * item's concrete type through Visit. Separators and command items report different view types, so
 * the list hands a recycled view back only to the kind of item that created it. The visitor then
 * reuses that view instead of building a new one. ShowCheckmark and ShowImage, both true by
 * default, decide whether the checkmark and the icon text are shown.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belrelio.Core;
using System.Collections;

namespace Belrelio.Core
{
    public class MenuAdapter : ListAdapter
    {
        public MenuAdapter(IList<MenuItemBase> list)
            : base((IList)list)
        {
            ShowCheckmark = true;
            ShowImage = true;
        }

        public bool ShowCheckmark { get; set; }
        public bool ShowImage { get; set; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            MenuItemBase item = (MenuItemBase)this[position];
            return MenuVisitor.BuildView(parent.Context, convertView, item, ShowCheckmark, ShowImage);
        }

        /// <summary>
        /// Two kinds of row: 0 for command items and 1 for separators, matching GetItemViewType.
        /// </summary>
        public override int ViewTypeCount
        {
            get
            {
                return 2;
            }
        }

        public override int GetItemViewType(int position)
        {
            if (this[position] is MenuSeparator)
            {
                return 1;
            }
            return 0;
        }

        private class MenuVisitor : IMenuVisitor
        {
            private bool showCheckmark;
            private bool showImage;

            /// <summary>
            /// Creates one visitor per row; the item calls back its matching Visit overload, which
            /// fills or builds View, and that view is returned.
            /// </summary>
            public static View BuildView(Context context, View view, MenuItemBase item, bool showCheckmark, bool showImage)
            {
                MenuVisitor visitor = new MenuVisitor(context, view, showCheckmark, showImage);
                item.Visit(visitor);
                return visitor.View;
            }

            public MenuVisitor(Context context, View view, bool showCheckmark, bool showImage)
            {
                this.Context = context;
                this.View = view;
                this.showCheckmark = showCheckmark;
                this.showImage = showImage;
            }

            public Context Context { get; private set; }
            public View View { get; private set; }

            /// <summary>
            /// A separator is a disabled, unpadded FrameLayout at least 1 dp high.
            /// </summary>
            public void Visit(MenuSeparator item)
            {
                if (View == null)
                {
                    View = new FrameLayout(Context);
                }
                View.SetPadding(0, AndroidConvert.Dp(0), 0, AndroidConvert.Dp(0));
                View.Enabled = false;
                View.SetMinimumHeight(AndroidConvert.Dp(1));
            }

            public void Visit(MenuItemCommand item)
            {
                if (View == null)
                {
                    // Only a fresh row is inflated; a recycled view of the same view type is taken
                    // to be this layout, as the cast below requires.
                    View = View.Inflate(Context, Resource.Layout.MenuItem, null);
                }
                LinearLayout layout = (LinearLayout)View;
                BTextView iconText = layout.FindViewById<BTextView>(Resource.Id.ItemTextIcon);
                BTextView textView = layout.FindViewById<BTextView>(Resource.Id.ItemTextView);
                BImageView imageView = layout.FindViewById<BImageView>(Resource.Id.ItemImageView);

                iconText.Text = item.ImageName;
                if (showImage)
                {
                    iconText.Visibility = ViewStates.Visible;
                }
                else
                {
                    iconText.Visibility = ViewStates.Gone;
                }

                // The enabled state starts from CanExecute and is then copied from the caption
                // view whenever the command reports a change.
                iconText.Enabled = item.Command.CanExecute(true);
                textView.Text = item.Caption;
                textView.Command = item.Command;
                // The lambda captures this row's views and copies textView.Enabled into the icon
                // and the checkmark.
                textView.Command.CanExecuteChanged += (sender, args) =>
                {
                    iconText.Enabled = textView.Enabled;
                    imageView.Enabled = textView.Enabled;
                };

                if (showCheckmark)
                {
                    imageView.Enabled = textView.Enabled;
                    // Invisible keeps the checkmark's space, so unselected rows keep the same
                    // layout as selected ones; Gone is used only when checkmarks are off.
                    if (item.Selected != null && item.Selected())
                    {
                        imageView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        imageView.Visibility = ViewStates.Invisible;
                    }
                }
                else
                {
                    imageView.Visibility = ViewStates.Gone;
                }
            }
        }
    }
}
