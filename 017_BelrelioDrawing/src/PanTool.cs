/*
 * Tool whose every left press that misses an adorner starts a PanOperation.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Drawing
{
	public class PanTool: BasicTool
	{
		public PanTool(IContainer container):base(container)
		{
		}

		protected override Handle GetOperationHandle(MouseData data)
		{
			return new PanOperation(Container);
		}
	}
}
