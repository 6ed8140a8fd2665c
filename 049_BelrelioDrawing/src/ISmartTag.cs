/*
 * Smart tag contracts: providers fill a caller-supplied list, the service returns a list of items,
 * and an executor shows them next to an element. Items use double dispatch, each calling the
 * ISmartTagVisitor overload for separators or command items. The provider is a dispatch interface
 * whose implementation takes the element first.
 */
using System.Collections.Generic;
using System.Windows;
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	public interface ISmartTagExecutor
	{
		void ShowSmartTagsPopup(IList<SmartTagItem> items, FrameworkElement element, Vector2D position);
	}

	[ExcludeDocumentation]
	public interface ISmartTagProviderImplementation
	{
		void GetSmartTags(object element, IList<SmartTagItem> items);
	}

	public interface ISmartTagService
	{
		IList<SmartTagItem> GetSmartTags();
	}

	public interface ISmartTagVisitor
	{
		void Visit(SmartTagSeparatorItem item);
		void Visit(SmartTagCommandItem item);
	}

	[DispatchInterface(SupportInheritance = true, Key = typeof(object), ImplementationInterface = typeof(ISmartTagProviderImplementation),
					   Applicator = typeof(SmartTagProviderApplicator))]
	public interface ISmartTagsProvider
	{
		void GetSmartTags(IList<SmartTagItem> items);
	}
}
