/*
 * Drawing tool for new connections of type T that attaches their ends to targets under the
 * pointer. A ConnectTargetsManager lives from SwitchOn to SwitchOff. The start port is tried right
 * after creation, the end port on each move while creating and once more before commit, and target
 * markers follow the pointer throughout.
 */
using Belrelio.Interactions;

namespace Belrelio.Drawing.Connections {
    public class LinkTool<T> : NewTool<T> where T : IConnection, new() {
        private ConnectTargetsManager manager;

        public LinkTool(IContainer container, Tool nextTool = null, System.Action<T> initialization = null)
            : base(container, nextTool, initialization) {
        }
        #region Tool overrides
        protected override void OnAfterCreate(MouseData data) {
            base.OnAfterCreate(data);
            // Pointer positions arrive in view space and are converted to the model before each
            // connect attempt.
            manager.TryConnect(NewElement.StartPort,ViewSurface.View.ToModel(data.Position));
        }
        public override void MouseMove(MouseData data) {
            base.MouseMove(data);
            // Markers update on every move, even before creation begins, so targets show while the
            // pointer hovers.
            manager.UpdateAdorners(data.Position);
            if(Creating) {
                manager.TryConnect(NewElement.EndPort,ViewSurface.View.ToModel(data.Position));
            }
        }
        protected override void OnBeforeCommit(MouseData data) {
            base.OnBeforeCommit(data);
            manager.TryConnect(NewElement.EndPort,ViewSurface.View.ToModel(data.Position));
        }
        public override void SwitchOn() {
            base.SwitchOn();
            ViewSurface.SetCursor(CursorStyles.DrawNew, this);
            // The manager exists only while the tool is on, so the mouse overrides depend on
            // SwitchOn having run first.
            manager = new ConnectTargetsManager(Container, null);
        }
        public override void SwitchOff() {
            base.SwitchOff();
            manager.RemoveConnectAdorners();
            manager = null;
        }
        #endregion
    }
}
