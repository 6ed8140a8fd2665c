/*
 * A trigger abstracts how a bound object announces that one of its properties changed. A
 * BindTrigger says whether it can watch an object and, if it can, returns a
 * BindingTriggerSubscription that forwards each change notification, by property name, to a
 * callback until Unsubscribe detaches it. The built-in trigger works over INotifyPropertyChanged
 * and is registered by default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrelio
{
    public abstract class BindTrigger
    {
        public static readonly BindTrigger PropertyChanged = new PropertyChangedBindingTrigger();

        internal static List<BindTrigger> RegisteredTriggers { get; } = new List<BindTrigger>
        {
            PropertyChanged
        };

        public static void RegisterTrigger(BindTrigger trigger)
        {
            // Registration is idempotent by equality, so adding a trigger that is already listed
            // leaves the list unchanged.
            if (!RegisteredTriggers.Contains(trigger))
            {
                RegisteredTriggers.Add(trigger);
            }
        }

        public abstract BindingTriggerSubscription Subscribe(object element, Action<string> changed);

        public abstract bool CanSubscribe(object element);

        private class PropertyChangedBindingTrigger : BindTrigger
        {
            public override bool CanSubscribe(object element)
            {
                return element is INotifyPropertyChanged;
            }

            public override BindingTriggerSubscription Subscribe(object element, Action<string> changed)
            {
                // Callers are expected to check CanSubscribe first. For an object without
                // INotifyPropertyChanged the 'as' cast yields null, and the constructor then fails
                // when it attaches the handler.
                return new PropertyChangedBindingTriggerSubscrition(element as INotifyPropertyChanged, changed);
            }
        }

        private class PropertyChangedBindingTriggerSubscrition : BindingTriggerSubscription
        {
            public PropertyChangedBindingTriggerSubscrition(INotifyPropertyChanged notifyPropertyChanged,
                Action<string> changed) : base(changed)
            {
                NotifyPropertyChanged = notifyPropertyChanged;
                // The handler is attached in the constructor, so the subscription is live as soon
                // as it exists. The same stored reference is used later to detach it.
                NotifyPropertyChanged.PropertyChanged += HandlePropertyChanged;
            }

            public INotifyPropertyChanged NotifyPropertyChanged { get; private set; }

            public override void Unsubscribe()
            {
                NotifyPropertyChanged.PropertyChanged -= HandlePropertyChanged;
            }

            private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // The event's property name is passed through unchanged, so a null or empty name,
                // which means all properties changed, reaches the callback as it is.
                Changed(e.PropertyName);
            }
        }
    }

    public abstract class BindingTriggerSubscription
    {
        public BindingTriggerSubscription(Action<string> changed)
        {
            Changed = changed;
        }

        public Action<string> Changed { get; private set; }

        public abstract void Unsubscribe();
    }
}
