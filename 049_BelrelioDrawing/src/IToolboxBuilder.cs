using System.Collections.Generic;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Fills a list of toolbox groups and reports a Priority.
	/// </summary>
	public interface IToolboxBuilder
	{
		int Priority { get; }
		void BuildToolbox(IList<ToolboxGroup> groups);
	}
}
