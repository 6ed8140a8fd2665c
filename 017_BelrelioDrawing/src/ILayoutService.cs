/*
 * Pair of calls that suspends and resumes layout work.
 */
namespace Belrelio.Drawing
{
    public interface ILayoutService
    {
        void Suspend();
        void Resume();
    }
}
