/*
 * Dispatch interface keyed on object that fills caller-supplied lists with adorners, in normal,
 * highlight and connect variants. The implementation interface mirrors each method with the
 * element passed first, and AdornersProviderApplicator is named as the applicator.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    [DispatchInterface(Key = typeof(object), ImplementationInterface = typeof(IAdornersProviderImplementation), Applicator = typeof(AdornersProviderApplicator), SupportInheritance = true)]
    public interface IAdornersProvider
    {
        void GetAdorners(IList<Adorner> adorners);
        void GetHighlightAdorners(IList<Adorner> adorners);
        void GetConnectAdorners(IList<Adorner> adorners);
    }

    public interface IAdornersProviderImplementation
    {
        void GetAdorners(object element, IList<Adorner> adorners);
        void GetHighlightAdorners(object element, IList<Adorner> adorners);
        void GetConnectAdorners(object element, IList<Adorner> adorners);
    }
}
