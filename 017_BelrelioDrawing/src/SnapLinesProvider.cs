/*
 * Stateful snap-line source bound to one element, which it exposes as Element. GetSnapLines
 * returns Base's lines when a base is defined and otherwise throws NotImplementedException, so a
 * subclass without a base must override it. The attribute pairs a class with ISnapLinesProvider.
 */
using Belrelio.Dispatch;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class SnapLinesProvider<T> : InheritableStatefulImplementation<T, ISnapLinesProvider>, ISnapLinesProvider
        where T : class, IDrawingElement
    {
        public T Element
        {
            get { return Key; }
        }

        public virtual IEnumerable<SnapLine> GetSnapLines()
        {
            if (IsBaseDefined)
            {
                return Base.GetSnapLines();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }

    public class SnapLinesProviderAttribute : TypeDispatchAttribute
    {
        public SnapLinesProviderAttribute(Type dispatchType)
            : base(dispatchType)
        {
        }

        public override Type InterfaceType
        {
            get { return typeof(ISnapLinesProvider); }
        }
    }
}
