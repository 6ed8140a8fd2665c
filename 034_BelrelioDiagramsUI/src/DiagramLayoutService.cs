/*
 * Counts nested Suspend calls; layout reads as suspended until every Suspend has been matched by a
 * Resume.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams.UI
{
    public class DiagramLayoutService : ILayoutService
    {
        int suspendCount;
        public bool IsSuspended
        {
            get
            {
                return suspendCount > 0;
            }
        }

        public void Suspend()
        {
            suspendCount++;
        }

        public void Resume()
        {
            suspendCount--;
        }
    }
}
