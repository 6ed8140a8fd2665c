/*
 * Stateful dispatch interface keyed on drawing elements that yields the snap lines an element
 * offers.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(SupportInheritance = true, Key = typeof(IDrawingElement), IsStateful = true)]
	public interface ISnapLinesProvider
	{
		IEnumerable<SnapLine> GetSnapLines();
	}
}
