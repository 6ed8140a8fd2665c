/*
 * Implements the weak event by storing each handler as a weak reference to its target plus its
 * MethodInfo, so subscribing does not keep the target alive. Invoke calls live handlers through
 * reflection and prunes dead ones afterwards. Unsubscribe matches entries by target and method.
 * The list is created lazily on the first Subscribe.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Belrelio
{
    public sealed class WeakEventInternal<TEventArgs> : WeakEvent<TEventArgs> where TEventArgs : EventArgs
    {
        List<WeakHandler> list;

        public override void Subscribe(EventHandler<TEventArgs> handler)
        {
            if (list == null)
                list = new List<WeakHandler>();
            list.Add(new WeakHandler(handler));
        }

        public override void Unsubscribe(EventHandler<TEventArgs> handler)
        {
            if (list != null)
            {
                foreach (var weakHandler in list)
                {
                    // Removing inside the foreach works only because the loop breaks immediately
                    // afterwards. Just the first matching entry goes, so a handler subscribed
                    // twice needs two calls.
                    if (weakHandler.IsAlive && handler.Target == weakHandler.WeakTarget.Target && handler.GetMethodInfo() == weakHandler.Method)
                    {
                        list.Remove(weakHandler);
                        break;
                    }
                }
            }
        }

        public bool HasSubscriptions => list != null && list.Count > 0;

        /// <summary>
        /// Dead handlers are skipped during the loop and removed afterwards, because removing
        /// inside the foreach would invalidate the enumerator.
        /// </summary>
        public void Invoke(object sender, TEventArgs args)
        {
            if (list != null)
            {
                var cleanup = false;
                foreach (var weakHandler in list)
                {
                    if (weakHandler.IsAlive)
                        weakHandler.Invoke(sender, args);
                    else
                        cleanup = true;
                }

                if (cleanup)
                    Cleanup();
            }
        }

        void Cleanup()
        {
            if (list != null)
            {
                // Iterating backwards keeps RemoveAt from shifting elements that have not yet been
                // checked.
                for (var i = list.Count - 1; i >= 0; --i)
                {
                    if (!list[i].IsAlive)
                        list.RemoveAt(i);
                }
            }
        }

        class WeakHandler
        {
            public WeakHandler(EventHandler<TEventArgs> handler)
            {
                // Only the target is held weakly; the MethodInfo is held strongly.
                WeakTarget = new WeakReference(handler.Target);
                Method = handler.GetMethodInfo();
            }

            public WeakReference WeakTarget { get; set; }
            public MethodInfo Method { get; set; }

            public bool IsAlive => WeakTarget.IsAlive;

            public void Invoke(object sender, TEventArgs args)
            {
                // Calls the method reflectively with sender and args as its two parameters.
                if (IsAlive)
                    Method.Invoke(WeakTarget.Target, new object[] { sender, args });
            }
        }
    }
}
