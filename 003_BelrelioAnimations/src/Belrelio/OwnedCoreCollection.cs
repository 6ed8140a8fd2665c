/*
 * Builds on CoreCollection so that membership decides ownership. Added items take the collection's
 * Owner, while removed or replaced items get a null Owner. Ownership is updated before the base
 * call, so owner notifications already see the new state. Moves are not overridden and leave
 * ownership as it is.
 */
namespace Belrelio
{
    public class OwnedCoreCollection<T>: CoreCollection<T> where T:CoreObject
    {
        public OwnedCoreCollection(CoreObject owner) : base(owner)
        {
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Owner = null;
            }
            base.ClearItems();
        }

        protected override void SetItem(int index, T item)
        {
            // The old item is cleared first. Setting the same item at its own index therefore
            // still leaves it owned.
            this[index].Owner = null;
            item.Owner = Owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            // The Owner is already null by the time CoreCollection reports the removal.
            this[index].Owner = null;
            base.RemoveItem(index);
        }

        protected override void InsertItem(int index, T item)
        {
            item.Owner = Owner;
            base.InsertItem(index, item);
        }
    }
}
