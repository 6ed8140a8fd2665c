/*
 * Concrete selection tool that uses SelectToolBase's behaviour unchanged.
 */
namespace Belrelio.Drawing
{
	public class SelectTool : SelectToolBase
	{
		public SelectTool(IContainer container)
			: base(container)
		{
		}
	}
}
