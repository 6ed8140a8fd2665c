/*
 * Dispatch interface whose single method registers into a given IDispatchScope.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface]
	public interface IContextRegister
	{
		void Register(IDispatchScope scope);
	}
}
