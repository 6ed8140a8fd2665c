/*
 * Keeps each item's Owner in step with membership: items that arrive get the collection's Owner
 * and items that leave get null, before the change is passed on to the base handler.
 */
using System;
using System.Collections.Specialized;

namespace Belrelio {
	public class OwnedAutomatedCollection<T>: AutomatedCollection<T> where T: Automated {
		#region ctor
		public OwnedAutomatedCollection(Automated owner): base(owner) {
		}
		#endregion
		#region method
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
			// Only Add, Remove and Replace touch owners; Move and Reset pass through unchanged.
			switch(e.Action) {
			case NotifyCollectionChangedAction.Add:
				foreach(Automated newItem in e.NewItems)
					newItem.Owner = Owner;
				break;
			case NotifyCollectionChangedAction.Remove:
				foreach(Automated oldItem in e.OldItems)
					oldItem.Owner = null;
				break;
			// A replaced slot reports both items, so the new one gains the owner and the old one
			// loses it.
			case NotifyCollectionChangedAction.Replace:
				foreach(Automated newItem in e.NewItems)
					newItem.Owner = Owner;
				foreach(Automated oldItem in e.OldItems)
					oldItem.Owner = null;
				break;
			}
			base.OnCollectionChanged(e);
		}
		#endregion
	}
}
