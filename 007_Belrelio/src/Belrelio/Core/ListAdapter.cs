/*
 * A base adapter over a non-generic IList. Count and the indexers read that list and treat a null
 * list as empty. Setting List to a different instance notifies the view. GetItem and GetItemId
 * give null and 0 for every row, so items are reached through the indexers. ListAdapter<T> renders
 * rows as text views through a string function, and ListAdapter<TItem,TView> renders them through
 * typed item views built by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Widget;
using Android.Views;

namespace Belrelio.Core
{
    /// <summary>
    /// Adapter for simple lists (string, int, double)
    /// </summary>
    public abstract class ListAdapter : BaseAdapter
    {
        public ListAdapter(IList list)
        {
            List = list;
        }

        private IList list;
        public virtual IList List
        {
            get
            {
                return list;
            }
            set
            {
                // This is a reference comparison. Assigning the same list instance after changing
                // its contents does not notify; call NotifyDataSetChanged for that.
                if(list!=value)
                {
                    list = value;
                    this.NotifyDataSetChanged();
                }
            }
        }
        public override int Count
        {
            get
            {
                if (list!= null)
                    return list.Count;
                return 0;
            }
        }
        
        public object this [int position]
        {
            get
            {
                // Returns null when there is no list; an index out of range throws from the list
                // itself.
                if(list!=null)
                    return list[position];
                return null;
            }
        }

        public virtual int this[object element] 
        {
            get 
            {
                // Returns -1 for a null list, a null element or an element that is not in the
                // list.
                if( list!=null && element!=null)
                    return list.IndexOf(element);
                return -1;
            }
        }

        public override Java.Lang.Object GetItem (int position)
        {
            return null;
        }

        public override long GetItemId (int position)
        {
            return 0;
        }

        /// <summary>
        /// Dropdown rows, such as in a spinner, reuse the normal row view.
        /// </summary>
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }
        

        protected override void Dispose (bool disposing)
        {
            // Clearing List also notifies any attached views.
            if (disposing)
                List = null;
            base.Dispose(disposing);
        }
   }

   /// <summary>
   /// Generic ListAdapter
   /// </summary>
	public class ListAdapter<T>: ListAdapter
	{
	    public ListAdapter(IList<T> list, Func<T, string> viewAction) : base((IList)list)
        {
            // Stored in pixels and applied as pixels in GetView. For example, at density 2 this is
            // 40 px.
            TextSize = AndroidConvert.Dp(20);
            TextColor = Android.Graphics.Color.Black;
            ViewAction = viewAction; 
            if (ViewAction == null)
                ViewAction = delegate(T o) { return o.ToString(); };
        }
        
        public ListAdapter(IList<T> list) :
            this(list, delegate(T o) { return o.ToString(); })
        {
        
        }
        
        public Android.Graphics.Color TextColor {get;set;}
        
        public new IList<T> List
        {
            get { return (IList<T>)base.List; }
            set { base.List = (IList)value; }
        }
        
        public Func<T, string> ViewAction {get; private set; }
        
        public int TextSize {get;set;}
        
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            if (convertView == null)
            {
                // Color and size are applied only when a row is created, so later changes to
                // TextColor or TextSize reach only new rows.
                convertView = new TextView(parent.Context);
                (convertView as TextView).Gravity = Android.Views.GravityFlags.CenterVertical;
                (convertView as TextView).SetTextColor(TextColor);
                (convertView as TextView).SetTextSize(Android.Util.ComplexUnitType.Px, TextSize);
                convertView.SetPadding(AndroidConvert.Dp(10), AndroidConvert.Dp(10), 0, AndroidConvert.Dp(10));
            
            }
            (convertView as TextView).Text = ViewAction((T)this[position]);
            return convertView;
        }
	}
	
	// Generic list adapter for typed view like ItemView<T> 
    public class ListAdapter<TItem, TView> : ListAdapter where TView: View, IItemView<TItem>
    {
        public ListAdapter(IList<TItem> list)
            : base((IList)list)
        {
        }

        public new TItem this [int position]
        {
            get { return (TItem)base[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // TView needs a public (Context, IAttributeSet) constructor, or CreateInstance
                // throws.
                convertView = (TView)Activator.CreateInstance(typeof(TView), parent.Context, null);
            }
            ((TView)convertView).Value = this[position];
            return convertView;
        }
    }
   
}
