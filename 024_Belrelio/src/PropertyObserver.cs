/*
 * Watches one property on an object obtained by invoking a delegate, and calls Changed when that
 * property, or an unnamed change, is reported. Setting Target drops the subscription on the
 * previous object and subscribes on the new one. It tries the configured trigger first, then the
 * first registered trigger that accepts the object. UpdateTarget re-evaluates the delegate, which
 * moves the subscription to whatever object it now returns.
 */
using System;
using System.Reflection;

namespace Belrelio
{
    internal class PropertyObserver
    {
        BindingTriggerSubscription subscription;
        object target;

        public PropertyObserver(Delegate targetDelegate, PropertyInfo propertyInfo, BindTrigger trigger, Action changed)
        {
            TargetDelegate = targetDelegate;
            PropertyInfo = propertyInfo;
            Trigger = trigger;
            Changed = changed;
        }

        public Delegate TargetDelegate { get; }
        public PropertyInfo PropertyInfo { get; }
        public BindTrigger Trigger { get; }
        public Action Changed { get; }

        public object Target
        {
            get
            {
                return target;
            }
            set
            {
                // Unsubscribing before the field is replaced stops the old object from still
                // calling this observer. Assigning null leaves the observer unsubscribed.
                if (target != null)
                {
                    Unsubscribe();
                }

                target = value;

                if (target != null)
                {
                    Subscribe();
                }
            }
        }

        void Unsubscribe()
        {
            if (subscription != null)
            {
                subscription.Unsubscribe();
                subscription = null;
            }
        }

        /// <summary>
        /// If no trigger can subscribe, subscription stays null and changes on this target go
        /// unnoticed.
        /// </summary>
        void Subscribe()
        {
            // Try to subscibe with default trigger
            if (!TrySubscribe(Trigger))
            {
                // Try to subscibe with others triggers
                foreach (var item in BindTrigger.RegisteredTriggers)
                {
                    if (TrySubscribe(item))
                    {
                        break;
                    }
                }
            }
        }

        bool TrySubscribe(BindTrigger trigger)
        {
            if (trigger != null && trigger.CanSubscribe(Target))
            {
                subscription = trigger.Subscribe(Target, HandlePropertyChanged);
                return true;
            }

            return false;
        }

        void HandlePropertyChanged(String propertyName)
        {
            // A null, empty or whitespace name is treated as a change to everything, so Changed
            // fires for it as well as for an exact match of the watched name.
            if (!String.IsNullOrWhiteSpace(propertyName) && propertyName != PropertyInfo.Name)
            {
                return;
            }

            Changed();
        }

        internal void UpdateTarget()
        {
            // DynamicInvoke is called with no arguments, so TargetDelegate must take none.
            Target = TargetDelegate.DynamicInvoke();
        }
    }
}
