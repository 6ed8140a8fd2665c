/*
 * Typed base for showing and hiding context tools for an element of type T. Each virtual method
 * forwards to Base when one is defined and otherwise does nothing. The object-typed interface
 * members cast to T before calling them.
 */
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing
{
    public abstract class ContextToolsProvider<T> : InheritableStatelessImplementation<IContextToolsProviderImplementation>, IContextToolsProviderImplementation
        where T : class
    {
        public virtual void ShowContextTools(T element)
        {
            if (IsBaseDefined)
                Base.ShowContextTools(element);
        }

        public virtual void HideContextTools(T element)
        {
            if (IsBaseDefined)
                Base.HideContextTools(element);
        }


        void IContextToolsProviderImplementation.ShowContextTools(object element)
        {
            // Throws InvalidCastException when element is not a T.
            ShowContextTools((T)element);
        }

        void IContextToolsProviderImplementation.HideContextTools(object element)
        {
            HideContextTools((T)element);
        }
    }
}
