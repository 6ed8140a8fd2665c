/*
 * Typed base for preparing a new element of type T. It sets the element's properties, positions it
 * between a start and end point, and places it at a drop point. Each virtual step forwards to Base
 * when one is defined and otherwise does nothing. The object-typed interface members cast to T and
 * route to these overloads.
 */
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing
{
    public class Initializer<T> : InheritableStatelessImplementation<IInitializerImplementation>, IInitializerImplementation
        where T : class, IDrawingElement
    {
        public virtual void InitProperties(T element)
        {
            if (IsBaseDefined)
                Base.InitProperties(element);
        }

        public virtual void InitPosition(T element, Vector2D startPoint, Vector2D endPoint)
        {
            if (IsBaseDefined)
                Base.InitPosition(element, startPoint, endPoint);
        }

        public virtual void Drop(T element, Vector2D point)
        {
            if (IsBaseDefined)
                Base.Drop(element, point);
        }

        void IInitializerImplementation.InitProperties(object element)
        {
            // Throws InvalidCastException when element is not a T.
            InitProperties((T)element);
        }

        void IInitializerImplementation.InitPosition(object element, Vector2D startPoint, Vector2D endPoint)
        {
            InitPosition((T)element, startPoint, endPoint);
        }

        void IInitializerImplementation.Drop(object element, Vector2D point)
        {
            Drop((T)element, point);
        }
    }
}
