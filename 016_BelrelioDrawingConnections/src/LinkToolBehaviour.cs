/*
 * Drives connection drawing with a link tool. Once the new connection exists, it refreshes the
 * target adorners and tries to attach the start port at the press point. Each active move then
 * tries to attach the end port under the cursor, and ending or cancelling clears the adorners.
 */
using Belrelio.Drawing.Design;

namespace Belrelio.Drawing.Connections
{
    public class LinkToolBehaviour : NewToolBehaviour
    {
        private ConnectTargetsManager manager;
        
        public LinkToolBehaviour(NewToolBase tool) : base(tool)
        {
            manager = (tool as ILinkTool).Manager;
        }

        public override void Move(MouseData data)
        {
            base.Move(data);
            if (IsActive)
            {
                // Mouse positions are converted to model coordinates before they are matched
                // against ports.
                manager.TryConnect((Tool.NewElement as IConnection).EndPort, Tool.ViewModel.ToModel(data.Position));
            }
        }

        public override void End(MouseData data)
        {
            base.End(data);
            manager.RemoveConnectAdorners();
        }

        public override void Cancel(MouseData data)
        {
            base.Cancel(data);
            manager.RemoveConnectAdorners();
        }

        protected override void OnAfterCreate(MouseData data)
        {
            manager.UpdateAdorners(data.Position);
            manager.TryConnect((Tool.NewElement as IConnection).StartPort, Tool.ViewModel.ToModel(data.Position));
        }
    }
}
