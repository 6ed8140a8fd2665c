/*
 * Freehand drawing tool: each press starts a new stroke operation, or an eraser operation when the
 * input reports an eraser.
 */
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Drawing
{
	public class FreeHandTool:BasicTool
	{
		public FreeHandTool(IContainer container):base(container)
		{
		}

		protected override Handle GetOperationHandle(MouseData data)
		{
			if(data.IsEraser)
			{
				return new EraserOperation(Container);
			}
			else
			{
				return new DrawOperation(Container,true,true,0.5);
			}
		}
	}

}
