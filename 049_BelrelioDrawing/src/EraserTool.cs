/*
 * Drawing tool that turns every pointer press, whatever its data, into a new eraser operation.
 */
using Belrelio;

namespace Belrelio.Drawing
{
    public class EraserTool : BasicTool
    {
        public EraserTool(IContainer container)
            : base(container)
        {
        }

        protected override Handle GetOperationHandle(MouseData data)
        {
            return new EraserOperation(Container);
        }
    }
}
