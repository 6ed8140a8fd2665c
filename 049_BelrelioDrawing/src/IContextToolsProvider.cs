/*
 * Dispatch interface for showing and hiding an element's context tools, keyed on object with
 * inheritance supported. The implementation interface receives the element explicitly, and
 * ContextToolsProviderApplicator is named as the applicator.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
	[DispatchInterface(SupportInheritance = true, Key = typeof(object), ImplementationInterface = typeof(IContextToolsProviderImplementation),
					   Applicator = typeof(ContextToolsProviderApplicator))]	                                      
	public interface IContextToolsProvider
	{
		void ShowContextTools();
		void HideContextTools();
	}

	[ExcludeDocumentation]
	public interface IContextToolsProviderImplementation
	{
		void ShowContextTools(object element);
		void HideContextTools(object element);
	}
}
