/*
 * Owned list of element events with lookup by event name.
 */
using System.Linq;

namespace Belrelio.Animations
{
    public class ElementEventCollection : OwnedCoreCollection<ElementEvent>
    {
        public ElementEventCollection(CoreObject owner) : base(owner)
        {
        }

        public ElementEvent ByName(string eventName)
        {
            // Returns the first event whose name matches exactly, case-sensitive, or null if none
            // does. A later duplicate is never returned.
            return this.FirstOrDefault(e => e.Event == eventName);
        }
    }
}
