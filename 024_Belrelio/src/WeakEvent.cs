/*
 * Public subscribe and unsubscribe surface of a weak event; the internal constructor restricts
 * subclasses to this assembly.
 */
using System;

namespace Belrelio
{
    public abstract class WeakEvent<TEventArgs> where TEventArgs : EventArgs
    {
        public abstract void Subscribe(EventHandler<TEventArgs> handler);

        public abstract void Unsubscribe(EventHandler<TEventArgs> handler);

        internal WeakEvent()
        {
        }
    }
}
