/*
 * Marks a class as the IElementOutline implementation for dispatchType; Inherited = false keeps
 * subclasses from inheriting the mark.
 */
using Belrelio.Dispatch;
using System;

namespace Belrelio.Drawing;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class ElementOutlineAttribute(Type dispatchType) : TypeDispatchAttribute(dispatchType)
{
    public override Type InterfaceType => typeof(IElementOutline);
}
