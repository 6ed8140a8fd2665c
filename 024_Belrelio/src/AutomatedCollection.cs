/*
 * An observable collection that reports each added, removed or replaced element to its owning
 * Automated through SendUp. It sends one notification per element, carrying that element's index,
 * before the base class raises CollectionChanged. Move and Reset actions send no notifications.
 */
namespace Belrelio
{
	using System;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;

	public class AutomatedCollection<T> : ObservableCollection<T>
	{
		public AutomatedCollection(Automated owner)
		{
			Owner = owner;
		}

		public Automated Owner
		{
			get;
			private set;
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			int index;
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					index = e.NewStartingIndex;
					foreach (var item in e.NewItems)
						Owner.SendUp(new CollectionElementAddedNotification(this, item, index++));
					break;
				case NotifyCollectionChangedAction.Remove:
					index = e.OldStartingIndex;
					foreach (var item in e.OldItems)
						Owner.SendUp(new CollectionElementRemovedNotification(this, item, index++));
					break;

                case NotifyCollectionChangedAction.Replace:
                    // Removals and additions are both numbered from NewStartingIndex; replacing
                    // the item at index 2 sends "removed at 2" and then "added at 2".
                    index = e.NewStartingIndex;

                    foreach (var item in e.OldItems)
                        Owner.SendUp(new CollectionElementRemovedNotification(this, item, index++));

                    index = e.NewStartingIndex;
                    foreach (var item in e.NewItems)
                        Owner.SendUp(new CollectionElementAddedNotification(this, item, index++));
                    break;
			}
			base.OnCollectionChanged(e);
		}
	}
}
