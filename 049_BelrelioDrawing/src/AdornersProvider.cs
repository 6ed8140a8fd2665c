/*
 * Fills a caller-supplied list with adorners for elements of type T, as a typed base for providers
 * in an inheritance chain. Unless overridden, each of the three virtual Get methods forwards to
 * Base when IsBaseDefined, so the inherited implementation's adorners are added. Overrides can
 * call the base method to keep them and then append their own. The explicit interface members take
 * untyped elements, cast them to T and route them into the virtual methods. The protected
 * AddAdornerPoint overloads pass this provider on to the extension helpers.
 */
using Belrelio.Dispatch;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class AdornersProvider<T> : InheritableStatelessImplementation<IAdornersProviderImplementation>, IAdornersProviderImplementation where T : class, IDrawingElement, System.ComponentModel.INotifyPropertyChanged
    {
        public virtual void GetAdorners(T element, IList<Adorner> adorners)
        {
            // With no base implementation the list is left as it came in, so a provider without an
            // override adds nothing.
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

        /// <summary>
        /// Shortcuts to <see cref="AdornersProviderExtensions"/> for derived providers.
        /// </summary>
        protected void AddAdornerPoint(IList<Adorner> adorners, T element, System.Func<T, Vector2D> getMethod, System.Action<T, Vector2D> setMethod, string pointTriggers)
        {
            // Passes this provider as the owner argument, so derived classes need not name the
            // extension class or repeat the provider.
            AdornersProviderExtensions.AddAdornerPoint(this, adorners, element, getMethod, setMethod, pointTriggers);
        }

        protected void AddAdornerPoint(IList<Adorner> adorners, T element, System.Func<T, Vector2D> getMethod, System.Action<T, Vector2D> setMethod, string pointTriggers, PointAdornerStyle pointAdornerStyle)
        {
            AdornersProviderExtensions.AddAdornerPoint(this, adorners, element, getMethod, setMethod, pointTriggers, pointAdornerStyle);
        }

        protected void AddAdornerPoint(IList<Adorner> adorners, T element, System.Func<T, Vector2D> getMethod, System.Action<T, Vector2D> setMethod, string pointTriggers, System.Func<bool> getIsVisible, string isVisibleTriggers)
        {
            AdornersProviderExtensions.AddAdornerPoint(this, adorners, element, getMethod, setMethod, pointTriggers, getIsVisible, isVisibleTriggers);
        }

        void IAdornersProviderImplementation.GetAdorners(object element, IList<Adorner> adorners)
        {
            // The cast is direct, not 'as': an element that is not a T throws InvalidCastException
            // instead of reaching the typed method as null.
            GetAdorners((T)element, adorners);
        }

        void IAdornersProviderImplementation.GetHighlightAdorners(object element, System.Collections.Generic.IList<Adorner> adorners)
        {
            GetHighlightAdorners((T)element, adorners);
        }

        void IAdornersProviderImplementation.GetConnectAdorners(object element, System.Collections.Generic.IList<Adorner> adorners)
        {
            GetConnectAdorners((T)element, adorners);
        }
    }
}
