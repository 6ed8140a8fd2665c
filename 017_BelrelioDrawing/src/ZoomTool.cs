/*
 * Tool whose every left press that misses an adorner starts a ZoomLassoOperation, with the basic
 * wheel and gesture behaviour inherited.
 */
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Drawing
{
	public class ZoomTool:BasicTool
	{
		public ZoomTool(IContainer container):base(container)
		{
		}

		protected override Handle GetOperationHandle(MouseData data)
		{
			return new ZoomLassoOperation(Container);
		}
	}
}
