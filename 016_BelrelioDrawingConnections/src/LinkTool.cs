/*
 * Tool for drawing a new connection of type T that also shows connect targets under the cursor.
 * Its ConnectTargetsManager exists only between SwitchOn and SwitchOff; each MouseMove refreshes
 * that manager's adorners, and the Manager property exposes it to other code.
 */
namespace Belrelio.Drawing.Connections
{
    using System;
    using System.ComponentModel;

    public class LinkTool<T> : NewTool<T>, ILinkTool where T : IConnection, new()
    {
        private ConnectTargetsManager manager;

        public LinkTool(IContainer container, Tool nextTool = null, Action<T> initialization = null) : base(container, nextTool, initialization)
        {
        }

        protected override ToolBehaviour CreateSpecialBehaviour()
        {
            return new LinkToolBehaviour(this);
        }

        public ConnectTargetsManager Manager
        {
            get { return manager; }
        }

        public override void MouseMove(MouseData data)
        {
            base.MouseMove(data);

            Manager.UpdateAdorners(data.Position);
        }

        protected override void SwitchOn()
        {
            base.SwitchOn();

            // A null source means that no element is excluded from the targets.
            manager = new ConnectTargetsManager(Container, null);

            SelectionService.Clear();
        }

        protected override void SwitchOff()
        {
            base.SwitchOff();

            Manager.RemoveConnectAdorners();
            manager = null;
        }
    }
}
