/*
 * A horizontal linear layout that builds one child view per item of a Belrelio ListAdapter and
 * tracks a single selected item. Adapter swaps, data set notifications from the inner observer and
 * InvalidateList rebuild or clear the children. Clicks on clickable children set
 * SelectedItemPosition from the child's index. The selection is stored as an index, shown through
 * the child's Selected flag, and exposed as an element through the adapter's indexers. An element
 * assigned while no adapter is set is stored and applied once an adapter arrives.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Database;
using Android.Util;

namespace Android.Widget
{
	public class HListView : BLinearLayout
	{
		private Belrelio.Core.ListAdapter adapter;
		/// <summary>
		/// Holds an element requested while no adapter was set; the Adapter setter selects it once
		/// an adapter is assigned.
		/// </summary>
		private object init = null;
		private DataSetObserver observer;

		public HListView (Context context, IAttributeSet attrs = null) : base(context, attrs) 
		{
			Init();
		}

		public HListView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Init();
		}

		/// <summary>
		/// Called with the new selected element after SelectedElement is set while an adapter is
		/// present.
		/// </summary>
		public System.Action<object> SelectElement;

		private void Init()
		{
			observer = new MyDataObserver (this);
			Orientation = Orientation.Horizontal;
		}

		public Belrelio.Core.ListAdapter Adapter
		{
			get 
			{
				return adapter;
			}
			set
			{
				// The old adapter is detached and its List cleared before the new one is attached;
				// the index is reset silently before the children are rebuilt, and then a pending
				// element, if any, is selected.
				if (adapter != value) 
				{
					if (adapter != null) 
					{
						adapter.UnregisterDataSetObserver (observer);
						adapter.List = null;
					}
					adapter = value;
					if (adapter != null) {
						adapter.RegisterDataSetObserver (observer);
					}
					selectedItemPosition = -1;
					UpdateView ();
					if (init != null) 
					{
						SelectedElement = init;
					} else {
						SelectedItemPosition = -1;
					}
				}
			}
		}

		#region SelectedElement

		public object SelectedElement
		{
			get
			{
				if (SelectedItemPosition != -1 && Adapter != null && SelectedItemPosition < Adapter.Count)
				{
					return Adapter[SelectedItemPosition];
				} 
				return null;
			}
			set
			{
				// The adapter's object indexer supplies the index, which SelectedItemPosition
				// accepts only if it is -1 or within the item count.
				if (SelectedElement != value)
				{
					if (Adapter != null)
					{
						SelectedItemPosition = Adapter[value];
						RaisePropertyChanged ("SelectedElement");
						if (SelectElement != null) {
							SelectElement.Invoke (SelectedElement);
						}
					} 
					else 
					{
						init = value;
					}
				}
			}
		}
		#endregion

		#region SelectedItemPosition
		private int selectedItemPosition = -1;

		public int SelectedItemPosition
		{
			get
			{
				return selectedItemPosition;
			}
			set
			{
				// The old child is deselected first. A valid index then selects the new child and
				// -1 clears the selection; any other value throws IndexOutOfRangeException after
				// the old child has already been deselected.
				if (selectedItemPosition != value)
				{
					SetSelection (false);
					if (value >= 0 && Adapter != null && value < Adapter.Count) 
					{
						selectedItemPosition = value;
						SetSelection (true);
						RaisePropertyChanged ("SelectedItemPosition");
						RaisePropertyChanged ("SelectedElement");
					} else if (value != -1)
					{
						throw new IndexOutOfRangeException();
					}
					else
					{
						selectedItemPosition = -1;
						RaisePropertyChanged ("SelectedItemPosition");
						RaisePropertyChanged ("SelectedElement");
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// An index past the end is clamped and retried: 5 with 3 items becomes 2, and that child
		/// gets the flag. With no items or an index of -1, nothing happens.
		/// </summary>
		private void SetSelection(bool select)
		{
			if (SelectedItemPosition >= 0 && Adapter != null && SelectedItemPosition < Adapter.Count) 
			{
				GetChildAt (SelectedItemPosition).Selected = select;
			}
			else if (SelectedItemPosition >= 0 && Adapter != null && Adapter.Count > 0)
			{
				selectedItemPosition = Adapter.Count - 1;
				SetSelection (select);
			}
		}

		/// <summary>
		/// Removes and recreates every child from the adapter, with no recycled view passed in. A
		/// reset, used on invalidation, drops the index without raising events; afterwards the
		/// current selection is applied to the new children.
		/// </summary>
		public void UpdateView(bool reset = false)
		{
			RemoveViews ();
			if (reset)
			{
				selectedItemPosition = -1;
			}
			if (Adapter != null)
			{
				for (int i = 0; i < Adapter.Count; i++) 
				{
					View child = null;
					child = Adapter.GetView (i, child, this);
					if (child.Clickable)
					{
						child.Click += child_Click;
					}
					AddView (child, i);
				}
				SetSelection (true);
			}
		}

		/// <summary>
		/// Click handlers are detached before removal, so removed children can no longer change the
		/// selection.
		/// </summary>
		private void RemoveViews()
		{
			for (int i = 0; i < ChildCount; i++) 
			{
				GetChildAt (i).Click -= child_Click;
			}
			RemoveAllViews ();
		}

		/// <summary>
		/// Returns the child's index found by reference comparison, or -1 if the view is not a
		/// child.
		/// </summary>
		private int FindChild(View view)
		{
			for (int i = 0; i < ChildCount; i++) 
			{
				if (GetChildAt (i) == view) 
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// A changed data set rebuilds the children and keeps the selection index; an invalidated
		/// one rebuilds them and also resets the index.
		/// </summary>
		private class MyDataObserver : DataSetObserver
		{
			public MyDataObserver(HListView parent) : base () 
			{
				Parent = parent;
			}

			public HListView Parent
			{
				get;
				private set;
			}

			public override void OnChanged () 
			{
				base.OnChanged ();
				Parent.UpdateView ();
			}

			public override void OnInvalidated () {
				base.OnInvalidated ();
				Parent.UpdateView (true);
			}
		}

		private void child_Click (object sender, EventArgs e) 
		{
			SelectedItemPosition = FindChild ((View)sender);
		}

		/// <summary>
		/// Only clears the children; the next UpdateView or adapter notification rebuilds them.
		/// </summary>
		public void InvalidateList()
		{
			RemoveViews ();
		}


	}
}
