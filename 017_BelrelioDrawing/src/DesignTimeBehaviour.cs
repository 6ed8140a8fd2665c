/*
 * Typed base for an element type's design-time rules: delete and replace callbacks, aspect-ratio
 * and property-source queries, delete and copy permissions, parent checks and editor display. Each
 * virtual method defers to Base when one is defined. Without a base the defaults differ by
 * question: delete and copy permissions default to true; aspect ratio, custom sources, replacement
 * and parenting default to false; GetCustomPropertySources returns null. The explicit interface
 * members cast object to T and call the virtual overloads, so subclass overrides take effect
 * through the interface. The attribute pairs a class with IDesignTimeBehaviour.
 */
using Belrelio.Dispatch;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class DesignTimeBehaviour<T> : InheritableStatelessImplementation<IDesignTimeBehaviourImplementation>, IDesignTimeBehaviourImplementation
        where T : class, IDrawingElement
    {
        public virtual void OnElementDeleted(T element, object deletedElement)
        {
            if (IsBaseDefined)
                Base.OnElementDeleted(element, deletedElement);
        }

        public virtual bool GetAlwaysKeepAspectRatio(T element)
        {
            // && short-circuits, so with no base the answer is false and Base is not read.
            return IsBaseDefined && Base.GetAlwaysKeepAspectRatio(element);
        }

        public virtual bool GetProvidesCustomPropertySources(T element)
        {
            return IsBaseDefined && Base.GetProvidesCustomPropertySources(element);
        }

        public virtual IEnumerable<object> GetCustomPropertySources(T element)
        {
            // With no base this is null, not an empty sequence, so callers must check for null
            // before enumerating.
            return IsBaseDefined ? Base.GetCustomPropertySources(element) : null;
        }

        public virtual bool CanBeReplacedWith(T element, Type type)
        {
            // Replacement is refused unless a base allows it.
            return IsBaseDefined && Base.CanBeReplacedWith(element, type);
        }

        public virtual void OnReplace(T element, object newElement)
        {
            if (IsBaseDefined)
                Base.OnReplace(element, newElement);
        }

        public virtual bool CanBeDeleted(T element)
        {
            // Opposite default: deletion is allowed unless a base forbids it, and Base is read
            // only when defined.
            return !IsBaseDefined || Base.CanBeDeleted(element);
        }

        public virtual bool CanBeCopied(T element)
        {
            // Same permissive default as CanBeDeleted.
            return !IsBaseDefined || Base.CanBeCopied(element);
        }

        public virtual bool CanChildBeDeleted(T element)
        {
            // Same permissive default as CanBeDeleted, applied to the element's children.
            return !IsBaseDefined || Base.CanChildBeDeleted(element);
        }

        public virtual bool CanChildBeCopied(T element)
        {
            // Same permissive default as CanBeDeleted, applied to copying children.
            return !IsBaseDefined || Base.CanChildBeCopied(element);
        }

        public virtual bool CanBeChildOf(T element, object parentElement)
        {
            // Restrictive default: with no base, no parent is accepted.
            return IsBaseDefined && Base.CanBeChildOf(element, parentElement);
        }

        public virtual void ShowEditor(T element, string startText)
        {
            if (IsBaseDefined)
                Base.ShowEditor(element, startText);
        }



        void IDesignTimeBehaviourImplementation.OnElementDeleted(object element, object deletedElement)
        {
            // A null element passes through as null; an element that is not a T throws
            // InvalidCastException.
            OnElementDeleted((T)element, deletedElement);
        }

        bool IDesignTimeBehaviourImplementation.GetAlwaysKeepAspectRatio(object element)
        {
            return GetAlwaysKeepAspectRatio((T)element);
        }

        bool IDesignTimeBehaviourImplementation.GetProvidesCustomPropertySources(object element)
        {
            return GetProvidesCustomPropertySources((T)element);
        }

        IEnumerable<object> IDesignTimeBehaviourImplementation.GetCustomPropertySources(object element)
        {
            // Any null from the typed overload is returned unchanged.
            return GetCustomPropertySources((T)element);
        }

        bool IDesignTimeBehaviourImplementation.CanBeReplacedWith(object element, Type type)
        {
            return CanBeReplacedWith((T)element, type);
        }

        void IDesignTimeBehaviourImplementation.OnReplace(object element, object newElement)
        {
            OnReplace((T)element, newElement);
        }

        bool IDesignTimeBehaviourImplementation.CanBeDeleted(object element)
        {
            return CanBeDeleted((T)element);
        }

        bool IDesignTimeBehaviourImplementation.CanBeCopied(object element)
        {
            return CanBeCopied((T)element);
        }

        bool IDesignTimeBehaviourImplementation.CanChildBeDeleted(object element)
        {
            return CanChildBeDeleted((T)element);
        }

        bool IDesignTimeBehaviourImplementation.CanChildBeCopied(object element)
        {
            return CanChildBeCopied((T)element);
        }

        bool IDesignTimeBehaviourImplementation.CanBeChildOf(object element, object parentElement)
        {
            return CanBeChildOf((T)element, parentElement);
        }

        void IDesignTimeBehaviourImplementation.ShowEditor(object element, string startText)
        {
            ShowEditor((T)element, startText);
        }
    }

    /// <summary>
    /// Only classes may carry this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DesignTimeBehaviourAttribute : TypeDispatchAttribute
    {
        public DesignTimeBehaviourAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof(IDesignTimeBehaviour); }
        }
    }
}
