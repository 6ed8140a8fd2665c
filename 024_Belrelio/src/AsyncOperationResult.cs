/*
 * Holds the outcome of an operation that finishes later. Only one of OnReturn or OnException may
 * be called. That call stores the value or exception, marks the result done and passes it to every
 * action queued through Do. An action added after completion runs at once with the stored outcome.
 */
using System;
using System.Collections.Generic;

namespace Belrelio
{
    public class AsyncOperationResult<T> : IOperationResult<T>
    {
        public void OnReturn(T value)
        {
            if (done)
                throw new InvalidOperationException();

            this.value = value;
            done = true;
            Notify();
        }

        public void OnException(Exception exception)
        {
            if (done)
                throw new InvalidOperationException();

            this.exception = exception;
            done = true;
            Notify();
        }

        public void Do(IOperationAction<T> action)
        {
            if (done)
            {
                Notify(action);
                return;
            }

            if (this.actions == null)
                this.actions = new List<IOperationAction<T>>();

            this.actions.Add(action);
        }

        private List<IOperationAction<T>> actions;
        private T value;
        /// <summary>
        /// Set by the first completion, after which a second OnReturn or OnException call throws.
        /// </summary>
        private bool done;
        private Exception exception;

        private void Notify()
        {
            if (actions != null)
            {
                foreach (var action in actions)
                    Notify(action);

                // Cleared after notifying, so no queued action is run twice.
                actions = null;
            }
        }

        private void Notify(IOperationAction<T> action)
        {
            if (exception == null)
                action.OnReturn(value);
            else
                action.OnException(exception);
        }
    }
}
