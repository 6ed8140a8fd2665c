using Belrelio.Dispatch;
using Belrelio.Drawing;

namespace Belrelio.Drawing.Connections
{
	/// <summary>
	/// Provides auto connection maintenance
	/// </summary>
	[DispatchInterface(
		Key = typeof(IConnectable), 
		ImplementationInterface = typeof(IAutoConnectableImpementation),
		Applicator = typeof(AutoConnectableApplicator))]
	public interface IAutoConnectable
	{
		/// <summary>
		/// Creates connection for the element
		/// </summary>
		/// <returns>Connection</returns>
		IConnection CreateConnection();
	}

	/// <summary>
	/// Per-element implementation behind IAutoConnectable, taking the element as an explicit
	/// argument; the dispatch attribute above names it as the implementation interface, keyed on
	/// IConnectable.
	/// </summary>
	[ExcludeDocumentation]
	public interface IAutoConnectableImpementation
	{
		/// <summary>
		/// Creates connection for the element
		/// </summary>
		/// <param name="element">Element</param>
		/// <returns>Connection</returns>
		IConnection CreateConnection(IConnectable element);
	}
}
