/*
 * A selection tool with extra pointer buttons: the middle button pans the view, the secondary
 * button starts a draw operation, and every other pointer falls back to the base selection
 * behavior.
 */
namespace Belrelio.Diagrams
{
    public class ManipulationTool : SelectToolBase
    {
        public ManipulationTool(IContainer container) : base(container)
        {
        }

        protected override Drawing.Handle GetSpecialOperationHandle(Drawing.MouseData data)
        {
            if (data.PointerType == Drawing.MousePointerType.Middle)
            {
                return new Drawing.PanOperation(Container);
            }
            else if(data.PointerType == Drawing.MousePointerType.Secondary)
            {
                return new Drawing.DrawOperation(Container, false, true, 0.5);
            }
            return base.GetSpecialOperationHandle(data);
        }
    }
}
