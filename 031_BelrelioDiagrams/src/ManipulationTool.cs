/*
 * Selection tool whose special operation pans with a mouse and draws with a pen, while touch and
 * other pointer types fall back to the base behaviour. Judged by RecognizeTool's argument order,
 * the pen draws with shape recognition on, auto-closing on and smoothness 0.5.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class ManipulationTool : SelectToolBase
    {
        public ManipulationTool(IContainer container) : base(container)
        {
        }

        protected override Handle GetSpecialOperationHandle(MouseData data)
        {
            if (data.PointerType == MousePointerType.Mouse)
                return new PanOperation(Container);
            if (data.PointerType == MousePointerType.Pen)
                return new DrawOperation(Container, false, true, 0.5);

            return base.GetSpecialOperationHandle(data);
        }

    }
}
