/*
 * Stateful dispatch interface on drawing elements that enumerates the snap lines an element
 * offers.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    [DispatchInterface(Key = typeof(IDrawingElement), IsStateful = true, SupportInheritance = true)]
    public interface ISnapLinesProvider
    {
        IEnumerable<SnapLine> GetSnapLines();
    }
}
