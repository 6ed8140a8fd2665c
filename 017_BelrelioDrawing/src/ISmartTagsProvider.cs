/*
 * Dispatch interface keyed on object that adds smart tag items to a caller-supplied list. The
 * implementation interface takes the element first.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    [DispatchInterface(Key = typeof(object), ImplementationInterface = typeof(ISmartTagProviderImplementation), Applicator = typeof(SmartTagProviderApplicator), SupportInheritance = true)]
    public interface ISmartTagsProvider
    {
        void GetSmartTags(IList<SmartTagItem> items);
    }

    public interface ISmartTagProviderImplementation
    {
        void GetSmartTags(object element, IList<SmartTagItem> items);
    }
}
