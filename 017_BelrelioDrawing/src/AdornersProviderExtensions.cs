/*
 * Helpers that append a DelegatePointAdorner to an adorner list. The adorner reads and writes one
 * point of a single element through closures over a getter and setter. It receives the provider's
 * Container and is created with false for its boolean argument. The overloads differ in how the
 * point style is chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrelio.Drawing
{
    public static class AdornersProviderExtensions
    {
        public static void AddAdornerPoint<T>(this AdornersProvider<T> adornersProvider,
            IList<Adorner> adorners,
            T element, Func<T, Vector2D> getMethod, Action<T, Vector2D> setMethod, string pointTriggers = "")
            where T : class, IDrawingElement, INotifyPropertyChanged
        {
            // The lambdas capture element, so every later read or write by the adorner goes to
            // this same element; the style is fixed to SubPoint.
            adorners.Add(new DelegatePointAdorner(adornersProvider.Container, element, () => getMethod(element), (value) => setMethod(element, value), false, PointAdornerStyle.SubPoint));
        }

        public static void AddAdornerPoint<T>(this AdornersProvider<T> adornersProvider,
            IList<Adorner> adorners,
            T element, Func<T, Vector2D> getMethod, Action<T, Vector2D> setMethod, string pointTriggers, PointAdornerStyle pointAdornerStyle)
            where T : class, IDrawingElement, INotifyPropertyChanged
        {
            // Same as the first overload, except the caller picks the PointAdornerStyle.
            adorners.Add(new DelegatePointAdorner(adornersProvider.Container, element, () => getMethod(element), (value) => setMethod(element, value), false, pointAdornerStyle));
        }

        public static void AddAdornerPoint<T>(this AdornersProvider<T> adornersProvider,
            IList<Adorner> adorners,
            T element, Func<T, Vector2D> getMethod, Action<T, Vector2D> setMethod, string pointTriggers, Func<bool> getIsVisible, string isVisibleTriggers)
            where T : class, IDrawingElement, INotifyPropertyChanged
        {
            // Builds the same adorner as the first overload, with the SubPoint style.
            adorners.Add(new DelegatePointAdorner(adornersProvider.Container, element, () => getMethod(element), (value) => setMethod(element, value), false, PointAdornerStyle.SubPoint));
        }
    }
}
