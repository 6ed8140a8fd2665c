/*
 * Typed base for adorner providers, where regular, highlight and connect adorners are each
 * gathered by appending to a list the caller supplies. Each virtual method forwards to Base when
 * IsBaseDefined is true, so an override can call it and then add its own adorners. The
 * object-typed interface members cast the element to T and route to the virtual overloads. The
 * attribute ties a class to a dispatch type under IAdornersProvider.
 */
using Belrelio.Dispatch;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrelio.Drawing
{
    public class AdornersProvider<T> : InheritableStatelessImplementation<IAdornersProviderImplementation>, IAdornersProviderImplementation
        where T : class, IDrawingElement, INotifyPropertyChanged
    {
        public virtual void GetAdorners(T element, IList<Adorner> adorners)
        {
            // With no base the list is left as it was, so an override that skips this call
            // replaces inherited adorners rather than extending them.
            if (IsBaseDefined)
                Base.GetAdorners(element, adorners);
        }

        public virtual void GetHighlightAdorners(T element, IList<Adorner> adorners)
        {
            if (IsBaseDefined)
                Base.GetHighlightAdorners(element, adorners);
        }

        public virtual void GetConnectAdorners(T element, IList<Adorner> adorners)
        {
            if (IsBaseDefined)
                Base.GetConnectAdorners(element, adorners);
        }

        void IAdornersProviderImplementation.GetAdorners(object element, IList<Adorner> adorners)
        {
            // The cast throws InvalidCastException if element is not a T; a null element reaches
            // the typed method as null.
            GetAdorners((T)element, adorners);
        }

        void IAdornersProviderImplementation.GetHighlightAdorners(object element, IList<Adorner> adorners)
        {
            GetHighlightAdorners((T)element, adorners);
        }

        void IAdornersProviderImplementation.GetConnectAdorners(object element, IList<Adorner> adorners)
        {
            GetConnectAdorners((T)element, adorners);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AdornersProviderAttribute : TypeDispatchAttribute
    {
        public AdornersProviderAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof(IAdornersProvider); }
        }
    }
}
