/*
 * Extends an ObservableCollection so that its owning CoreObject is told about every insertion,
 * removal, replacement, move and clear. Each call to OnElementAdded or OnElementRemoved passes the
 * collection, the item and its index. Removals are reported before the base change, while the item
 * still sits at that index. Insertions are reported after it, once the item is in place.
 */
using System.Collections.ObjectModel;

namespace Belrelio
{
    public class CoreCollection<T> : ObservableCollection<T>
    {
        public CoreCollection(CoreObject owner)
        {
            Owner = owner;
        }

        public CoreObject Owner { get; private set; }

        protected override void ClearItems()
        {
            // Reports from the last index down to the first, as a back-to-front removal would.
            // With three items, the order is 2, 1, 0, and then the list is emptied.
            for (int i = Count - 1; i >= 0; i--)
            {
                Owner.OnElementRemoved(this, this[i], i);
            }
            base.ClearItems();
        }

        protected override void SetItem(int index, T item)
        {            
            Owner.OnElementRemoved(this, this[index], index);
            base.SetItem(index, item);
            Owner.OnElementAdded(this, item, index);
        }

        protected override void RemoveItem(int index)
        {         
            Owner.OnElementRemoved(this, this[index], index);
            base.RemoveItem(index);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);           
            Owner.OnElementAdded(this, item, index);
        }

        /// <summary>
        /// Both notifications fire before the base move, so the owner sees the removal at oldIndex
        /// and the addition at newIndex while the list still has its old order.
        /// </summary>
        protected override void MoveItem(int oldIndex, int newIndex)
        {
            var item = this[oldIndex];    
            Owner.OnElementRemoved(this, item, oldIndex);
            Owner.OnElementAdded(this, item, newIndex);
            base.MoveItem(oldIndex, newIndex);
        }
    }
}
