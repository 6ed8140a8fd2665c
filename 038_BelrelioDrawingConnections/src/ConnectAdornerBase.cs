/*
 * Common base for handles tied to one port of an element, optionally at a port parameter. On
 * refresh the handle reads its angle and model point from the port, converts the point to view
 * space and copies the element's lock state. Subclasses move the handle by overriding
 * GetPointInternal or GetAngleInternal.
 */
using System.Windows;
using Belrelio.Drawing.CodeFirst;

namespace Belrelio.Drawing.Connections {
    public abstract class ConnectAdornerBase : PointAdornerBase {
        public ConnectAdornerBase(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, "IsLocked", InvalidateMode.Invalidate & InvalidateMode.Edit) {
            Port = port;
        }
        public ConnectAdornerBase(IContainer container, IDrawingElement element, ConnectionPort port, ConnectionParameter portParameter)
            : base(container, element, "IsLocked", InvalidateMode.Invalidate & InvalidateMode.Edit) {
            Port = port;
            // With the three-argument constructor PortParameter stays null, and it is passed to
            // the port as is.
            PortParameter = portParameter;
        }
        #region Public
        public ConnectionPort Port { get; private set; }
        public ConnectionParameter PortParameter { get; private set; }
        #endregion

        #region PointAdornerBase overrides
        protected override void UpdateProperties() {
            Angle = GetAngleInternal();
            Point = View.ToView(GetPointInternal());
            IsLocked = Element.IsLocked;
        }
        protected virtual double GetAngleInternal() {
            return Port.GetDirection(PortParameter);
        }
        protected virtual Vector2D GetPointInternal() {
            return Port.GetPoint(PortParameter);
        }
        public override FrameworkElement CreateUIElement() {
            FrameworkElement result = base.CreateUIElement();
            // Tag holds the port so the visual can be mapped back to it. Template and layout are
            // applied before the element is returned.
            result.Tag = Port;
            result.OnApplyTemplate();
            result.UpdateLayout();
            return result;
        }
        #endregion
    }
}
