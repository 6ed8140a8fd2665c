// Stand-in for Android's android.widget.AdapterView, AbsListView, ListView and GridView (Mono.Android's
// Android.Widget.AdapterView, AdapterView<T>, AbsListView, ListView, GridView): called members only.
// Setting an adapter (or its data changing) makes one child view per item through the adapter's GetView, so that
// the items can be found, printed and tapped. A tap that no item view takes clicks the item under the point;
// PerformItemClick and PerformItemLongClick raise the item events as a tap or long press would.
using System;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        int pressedPosition = InvalidPosition;

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal abstract IAdapter RawAdapter { get; }

        /// <summary>
        /// Always 0 here, because every item has a child view; Android instead gives the adapter
        /// position of the first child on screen, which grows as the list scrolls.
        /// </summary>
        public int FirstVisiblePosition { get { return 0; } }

        public int SelectedItemPosition { get; private set; } = InvalidPosition;

        /// <summary>
        /// This only records the position, while Android's ListView also scrolls so that the item
        /// shows.
        /// </summary>
        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
                return false;
            ItemClick(this, new ItemClickEventArgs(view, position));
            return true;
        }

        public bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick == null)
                return false;
            var args = new ItemLongClickEventArgs(true, view, position);
            ItemLongClick(this, args);
            return args.Handled;
        }

        /// <summary>Makes the item views again from the adapter.</summary>
        protected void RefreshItems()
        {
            IAdapter adapter = RawAdapter;
            int count = adapter == null ? 0 : adapter.Count;
            RemoveAllViews();
            for (int i = 0; i < count; i++)
            {
                // Every item gets a new view here, with convertView always null, and all of them
                // are added at once; Android makes views only for the visible items and passes
                // recycled ones back as convertView.
                View item = adapter.GetView(i, null, this);
                if (item.Parent is ViewGroup parent)
                    parent.RemoveView(item);
                AddView(item);
            }
            if (SelectedItemPosition >= count)
                SelectedItemPosition = InvalidPosition;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    pressedPosition = PositionAt(e.GetX(), e.GetY());
                    return true;
                case MotionEventActions.Up:
                    int position = pressedPosition;
                    pressedPosition = InvalidPosition;
                    if (position != InvalidPosition && position == PositionAt(e.GetX(), e.GetY()))
                        PerformItemClick(GetChildAt(position), position, RawAdapter.GetItemId(position));
                    return true;
                case MotionEventActions.Cancel:
                    pressedPosition = InvalidPosition;
                    return true;
            }
            return true;
        }

        int PositionAt(float x, float y)
        {
            for (int i = ChildCount - 1; i >= 0; i--)
            {
                View c = GetChildAt(i);
                if (x >= c.Left && x < c.Right && y >= c.Top && y < c.Bottom)
                    return i;
            }
            return InvalidPosition;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(View view, int position)
            {
                View = view;
                Position = position;
            }

            public View View { get; private set; }
            public int Position { get; private set; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, View view, int position) : base(view, position)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public abstract T Adapter { get; set; }

        internal override IAdapter RawAdapter { get { return Adapter; } }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        IListAdapter adapter;
        readonly Observer observer;

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            observer = new Observer(this);
            Focusable = true;
        }

        public override IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                if (adapter != null)
                    adapter.UnregisterDataSetObserver(observer);
                adapter = value;
                if (adapter != null)
                    adapter.RegisterDataSetObserver(observer);
                RefreshItems();
            }
        }

        sealed class Observer : DataSetObserver
        {
            readonly AbsListView owner;

            public Observer(AbsListView owner)
            {
                this.owner = owner;
            }

            public override void OnChanged()
            {
                owner.RefreshItems();
            }

            public override void OnInvalidated()
            {
                owner.RefreshItems();
            }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
