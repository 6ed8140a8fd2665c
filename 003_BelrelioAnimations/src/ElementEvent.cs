/*
 * Stores an event name together with the ordered actions to run for it. The action collection is
 * created once with this event as its owner, so actions added to it become owned by the event.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    [StoredClass("Animations.ElementEvent")]
    public class ElementEvent : CoreObject
    {
        private readonly ElementActionCollection actions;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string eventName = string.Empty;

        public ElementEvent()
        {
            this.actions = new ElementActionCollection(this);
        }

        [StoredProperty]
        public string Event
        {
            get { return eventName; }
            set { this.SetProperty(ref eventName, value, InvalidateMode.None, nameof(Event)); }
        }

        [StoredProperty]
        public ElementActionCollection Actions { get { return actions; } }
    }
}
