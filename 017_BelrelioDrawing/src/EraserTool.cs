/*
 * Tool whose every left press that misses an adorner starts a new EraserOperation.
 */
using Belrelio;

namespace Belrelio.Drawing
{
	public class EraserTool:BasicTool
	{
		public EraserTool(IContainer container):base(container)
		{
		}

		protected override Handle GetOperationHandle(MouseData data)
		{
			return new EraserOperation(Container);
		}
	}
}
