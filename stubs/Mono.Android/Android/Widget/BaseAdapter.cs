// Stand-in for Android's android.widget.Adapter, ListAdapter and BaseAdapter (Mono.Android's
// Android.Widget.IAdapter, IListAdapter, BaseAdapter): called members only. NotifyDataSetChanged
// tells the registered observers (the adapter views showing it).
using System.Collections.Generic;
using Android.Database;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public virtual int GetItemViewType(int position) { return 0; }
        public virtual int ViewTypeCount { get { return 1; } }

        public virtual void RegisterDataSetObserver(DataSetObserver observer)
        {
            // The same observer can be added twice here and is then told twice; Android's
            // Observable throws IllegalStateException for an observer that is already registered,
            // and IllegalArgumentException for null.
            observers.Add(observer);
        }

        public virtual void UnregisterDataSetObserver(DataSetObserver observer)
        {
            // An observer that was never registered is ignored here; Android throws
            // IllegalStateException for it.
            observers.Remove(observer);
        }

        public virtual void NotifyDataSetChanged()
        {
            foreach (DataSetObserver observer in observers.ToArray())
                observer.OnChanged();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            foreach (DataSetObserver observer in observers.ToArray())
                observer.OnInvalidated();
        }
    }
}
