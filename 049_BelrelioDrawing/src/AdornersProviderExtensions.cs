/*
 * Adds a PointAdorner for one point of an element to a list the caller supplies. The provider is
 * used only for its Container. Each overload wraps the element-taking getMethod and setMethod in
 * closures bound to this element, and each passes false for snapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace Belrelio.Drawing
{
    public static class AdornersProviderExtensions
    {
        public static void AddAdornerPoint<T>(this AdornersProvider<T> adornersProvider, IList<Adorner> adorners, T element, Func<T, Vector2D> getMethod, Action<T, Vector2D> setMethod, string pointTriggers)
            where T : class, IDrawingElement, INotifyPropertyChanged
        {
            // Uses the SubPoint style. The point is read and written through getMethod and
            // setMethod on every access, so nothing is cached here.
            adorners.Add(new PointAdorner(adornersProvider.Container, element, () => getMethod(element), (value) => setMethod(element, value), pointTriggers, false, PointAdornerStyle.SubPoint));
        }

        public static void AddAdornerPoint<T>(this AdornersProvider<T> adornersProvider, IList<Adorner> adorners, T element, Func<T, Vector2D> getMethod, Action<T, Vector2D> setMethod, string pointTriggers, PointAdornerStyle pointAdornerStyle)
            where T : class, IDrawingElement, INotifyPropertyChanged
        {
            // Here the caller chooses the style, which decides both the control style and the
            // cursor in PointAdorner.
            adorners.Add(new PointAdorner(adornersProvider.Container, element, () => getMethod(element), (value) => setMethod(element, value), pointTriggers, false, pointAdornerStyle));
        }

        public static void AddAdornerPoint<T>(this AdornersProvider<T> adornersProvider, IList<Adorner> adorners, T element, Func<T, Vector2D> getMethod, Action<T, Vector2D> setMethod, string pointTriggers, Func<bool> getIsVisible, string isVisibleTriggers)
    where T : class, IDrawingElement, INotifyPropertyChanged
        {
            // The visibility delegate and its trigger string are set in an object initializer, so
            // they are assigned after the constructor has run.
            adorners.Add(new PointAdorner(adornersProvider.Container, element, () => getMethod(element), (value) => setMethod(element, value), pointTriggers, false, PointAdornerStyle.SubPoint) { GetIsVisible = getIsVisible, IsVisibleTriggers = isVisibleTriggers });
        }
    }
}
