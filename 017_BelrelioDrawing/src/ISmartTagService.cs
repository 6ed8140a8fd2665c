/*
 * Returns the current list of smart tag items.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public interface ISmartTagService
    {
        IList<SmartTagItem> GetSmartTags();
    }
}
