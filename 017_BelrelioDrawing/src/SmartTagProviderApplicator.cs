/*
 * Exposes ISmartTagsProvider by forwarding each request to the dispatched implementation, together
 * with the applicator's Key.
 */
using Belrelio.Dispatch;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class SmartTagProviderApplicator : DispatchApplicator<object, ISmartTagProviderImplementation>, ISmartTagsProvider
    {
        public void GetSmartTags(IList<SmartTagItem> items)
        {
            Implementation.GetSmartTags(Key, items);
        }
    }
}
