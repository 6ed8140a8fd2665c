/*
 * Handle that creates a connection exactly as ConnectAdorner does in every gesture and only swaps
 * in the FigureConnect adorner style.
 */
using Belrelio.Drawing.CodeFirst;
using System.Windows;

namespace Belrelio.Drawing.Connections {
    public class FigureConnectAdorner : ConnectAdorner {
        public FigureConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port)
            : base(container, element, port) {
        }
        public FigureConnectAdorner(IContainer container, IDrawingElement element, ConnectionPort port, ConnectionParameter portParameter)
            : base(container, element, port, portParameter) {
        }

        #region PointAdornerBase overrides
        public override Style GetControlStyle() {
            return AdornerStyles.FigureConnect;
        }
        #endregion
    }
}
