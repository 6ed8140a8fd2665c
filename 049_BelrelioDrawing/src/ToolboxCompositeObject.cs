/*
 * A toolbox node whose child toolbox objects inherit its theme. Items that are added or replaced
 * receive the current Theme, and a theme change on the parent is pushed to every existing item.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Belrelio.Serialization;

namespace Belrelio.Drawing
{
	public abstract class ToolboxCompositeObject<T> : ToolboxObject where T : ToolboxObject
	{
		private ObservableCollection<T> items = new ObservableCollection<T>();

		public ToolboxCompositeObject()
		{
			items.CollectionChanged += new NotifyCollectionChangedEventHandler(items_CollectionChanged);
		}

		public ToolboxCompositeObject(string name, string caption) : base(name, caption)
		{
			items.CollectionChanged += new NotifyCollectionChangedEventHandler(items_CollectionChanged);
		}

		void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				// Removals and resets need no handling; for Replace, NewItems holds only the
				// incoming items.
				foreach (T obj in e.NewItems)
				{
					obj.Theme = Theme;
				}
			}
		}

		[StoredProperty]
		public ObservableCollection<T> Items
		{
			get
			{
				return this.items;
			}
		}

		protected override void OnThemeChanged()
		{
			base.OnThemeChanged();
			foreach (T item in Items)
			{
				item.Theme = this.Theme;
			}
		}
	}
}
