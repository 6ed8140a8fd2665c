/*
 * Tracks nested layout suspension with a counter: each Suspend adds one, each Resume subtracts
 * one, and IsSuspended stays true until every Suspend has a matching Resume.
 */
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class DiagramLayoutService:ILayoutService
    {
        private int suspendCount = 0;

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
