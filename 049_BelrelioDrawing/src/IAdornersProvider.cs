/*
 * Dispatch interface for collecting an element's adorners into a caller-supplied list, split into
 * normal, highlight and connect adorners. The implementation interface takes the element as an
 * extra first argument, and the attribute names AdornersProviderApplicator as the applicator.
 */
using System.Collections.Generic;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(SupportInheritance = true, Key = typeof(object), ImplementationInterface = typeof(IAdornersProviderImplementation),
					   Applicator = typeof(AdornersProviderApplicator))]	                                      
	public interface IAdornersProvider
	{
		void GetAdorners(IList<Adorner> adorners);
		void GetHighlightAdorners(IList<Adorner> adorners);
		void GetConnectAdorners(IList<Adorner> adorners);
	}

	[ExcludeDocumentation]
	public interface IAdornersProviderImplementation
	{
		void GetAdorners(object element, IList<Adorner> adorners);
		void GetHighlightAdorners(object element, IList<Adorner> adorners);
		void GetConnectAdorners(object element, IList<Adorner> adorners);
	}
}
