/*
 * Root toolbox composite of groups, with both name and caption set to "Toolbox".
 */
namespace Belrelio.Drawing
{
	public class ToolboxSet : ToolboxCompositeObject<ToolboxGroup>
	{
		public ToolboxSet()
			: base("Toolbox", "Toolbox")
		{
		}
	}
}
