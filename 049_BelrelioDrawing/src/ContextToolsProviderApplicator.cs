/*
 * Forwards requests to show or hide context tools to the dispatched implementation, handing it
 * this applicator's Key with each call.
 */
namespace Belrelio.Drawing
{
	using Belrelio.Dispatch;

	/// <summary>
	/// Отправляет сообщения конечным потребителям .
	/// </summary>
	[ExcludeDocumentation]
	public class ContextToolsProviderApplicator : DispatchApplicator<object, IContextToolsProviderImplementation>, IContextToolsProvider
	{
		#region IContextToolsProvider Members

		public void ShowContextTools()
		{
			this.Implementation.ShowContextTools(this.Key);
		}

		public void HideContextTools()
		{
			this.Implementation.HideContextTools(this.Key);
		}

		#endregion
	}
}
