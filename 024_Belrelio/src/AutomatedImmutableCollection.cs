/*
 * Seals each item that is added or that replaces another entry before the base change handling
 * runs, so every stored item reports IsSealed; removals, moves and resets leave items untouched.
 */
using System;
using System.Collections.Specialized;

namespace Belrelio
{
    public class AutomatedImmutableCollection <T> : AutomatedCollection <T>
        where T : Immutable
    {
        public AutomatedImmutableCollection (Automated owner)
            : base (owner)
        {

        }

        protected override void OnCollectionChanged (NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    foreach (T item in e.NewItems)
                        item.Seal ();
                    break;
            }

            // Sealing comes first, so the base handling already sees sealed items.
            base.OnCollectionChanged (e);
        }
    }
}
