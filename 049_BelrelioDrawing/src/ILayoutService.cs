/*
 * Lets callers suspend layout and later resume it.
 */
namespace Belrelio.Drawing
{
	public interface ILayoutService
	{
		void Suspend();
		void Resume();
	}
}
