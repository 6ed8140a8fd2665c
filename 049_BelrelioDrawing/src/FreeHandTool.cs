/*
 * Freehand drawing tool: an eraser pointer erases, and any other pointer starts a DrawOperation
 * with fixed arguments (true, false, 0.25).
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class FreeHandTool : BasicTool
    {
        public FreeHandTool(IContainer container) :
            base(container)
        {
        }

        protected override Handle GetOperationHandle(MouseData data)
        {
            if (data.IsEraser)
            {
                return new EraserOperation(Container);
            }

            return new DrawOperation(Container, true, false, 0.25);
        }
    }
}
