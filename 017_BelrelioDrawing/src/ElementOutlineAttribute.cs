/*
 * Marks an outline class with the element type it serves; the dispatch interface is always
 * IElementOutline.
 */
using System;

namespace Belrelio.Drawing
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ElementOutlineAttribute : Dispatch.TypeDispatchAttribute
    {
        public ElementOutlineAttribute(Type dispatchType) : base(dispatchType)
        {
        }

        public override Type InterfaceType => typeof(IElementOutline);
    }
}
