/*
 * Owned list of actions; adding an action sets its Owner to the collection's owner.
 */
namespace Belrelio.Animations
{
    public class ElementActionCollection : OwnedCoreCollection<ElementAction>
    {
        public ElementActionCollection(CoreObject owner) : base(owner)
        {
        }
    }
}
