/*
 * Declares a Start call that takes no arguments and a Stop call that returns a sequence of
 * InkData.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public interface IInkService
    {
        void Start();
        IEnumerable<InkData> Stop();
    }
}
