/*
 * Base list adapter that refreshes its rows when the bound list or its items change. Setting List
 * moves the subscriptions from the old list to the new one. These cover the list's own
 * PropertyChanged and CollectionChanged and PropertyChanged on every item that implements
 * INotifyPropertyChanged. Collection changes keep item subscriptions in step with the contents,
 * and any property change on the list or an item calls NotifyDataSetChanged.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections;

namespace Belrelio.Core
{
    public abstract class ObservableListAdapter : ListAdapter
    {
        INotifyCollectionChanged ocol;
        INotifyPropertyChanged npc;

        public ObservableListAdapter(IList list = null) :
            base(list)
        {
        }

        public override IList List
        {
            get
            {
                return base.List;
            }
            set
            {
                // Assigning the same list does nothing, so subscriptions are never doubled.
                if (base.List != value)
                {
                    // Subscriptions are removed before base.List changes, because RemoveEvents
                    // reads the old list through List.
                    if (base.List != null)
                    {
                        RemoveEvents();
                    }

                    base.List = value;

                    if (this.List != null)
                    {
                        AddEvents();
                    }

                    // The view is refreshed even when the new list is null.
                    NotifyDataSetChanged();
                }
            }
        }

        private void AddEvents()
        {
            // npc and ocol are recomputed from the current List on each call rather than kept
            // between calls.
            npc = List as INotifyPropertyChanged;
            if (npc != null)
            {
                npc.PropertyChanged += new PropertyChangedEventHandler(npc_PropertyChanged);
            }

            ocol = List as INotifyCollectionChanged;
            if (ocol != null)
            {
                ocol.CollectionChanged += new NotifyCollectionChangedEventHandler(ocol_CollectionChanged);
            }

            AddEvents(List);
        }

        private void RemoveEvents()
        {
            npc = List as INotifyPropertyChanged;
            if (npc != null)
            {
                npc.PropertyChanged -= npc_PropertyChanged;
            }

            ocol = List as INotifyCollectionChanged;
            if (ocol != null)
            {
                ocol.CollectionChanged -= ocol_CollectionChanged;
            }

            RemoveEvents(List);
        }

        void ocol_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // This handler only keeps item subscriptions in step with the contents; rows are
            // refreshed only through npc_PropertyChanged.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddEvents(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveEvents(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    RemoveEvents(e.OldItems);
                    AddEvents(e.NewItems);
                    break;
                // A move keeps the same items, so no subscription changes.
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    RemoveEvents(e.OldItems);
                    AddEvents(e.NewItems);
                    break;
            }
        }

        private void AddEvents(IList items)
        {
            // Null item lists, which change arguments may carry, are ignored.
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                INotifyPropertyChanged inpc = item as INotifyPropertyChanged;
                if (inpc != null)
                {
                    inpc.PropertyChanged += npc_PropertyChanged;
                }
            }
        }

        private void RemoveEvents(IList items)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                INotifyPropertyChanged inpc = item as INotifyPropertyChanged;
                if (inpc != null)
                {
                    inpc.PropertyChanged -= npc_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// The list and every item share this handler, so a change on either refreshes all rows.
        /// </summary>
        void npc_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyDataSetChanged();
        }
    }
}
