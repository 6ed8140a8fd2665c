/*
 * Binds IContextToolsProvider to one element by passing Key to Implementation's show and hide
 * methods.
 */
using Belrelio.Dispatch;

namespace Belrelio.Drawing
{
    public class ContextToolsProviderApplicator : DispatchApplicator<object, IContextToolsProviderImplementation>, IContextToolsProvider
	{
		public void ShowContextTools()
		{
			Implementation.ShowContextTools(Key);
		}

		public void HideContextTools()
		{
			Implementation.HideContextTools(Key);
		}
	}
}
