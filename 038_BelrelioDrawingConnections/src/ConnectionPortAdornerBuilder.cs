/*
 * Picks the connect-target marker for a port by visiting it. Each supported port kind creates its
 * matching adorner, and unsupported kinds give null.
 */
using Belrelio.Drawing;

namespace Belrelio.Drawing.Connections {
	public class ConnectionPortAdornerBuilder : IPortVisitor {
		#region Constructors

		public ConnectionPortAdornerBuilder(IContainer container, IDrawingElement element) {
			this.container = container;
			this.element = element;
		}
		#endregion
		#region Public

		/// <summary>
		/// Clears the result first, so a port whose visit sets nothing returns null rather than the
		/// last call's marker. The result passes through a field, so calls on one builder must not
		/// overlap.
		/// </summary>
		public Adorner GetAdorner(ConnectionPort port) {
			adorner = null;
			port.Visit(this);
			return adorner;
		}
		#endregion
        #region Private
        IContainer container;
		IDrawingElement element;
		#endregion

		#region IPortVisitor Members
		Adorner adorner;
		void IPortVisitor.Visit(PointPort port) {
			adorner = new ConnectTargetAdorner(container, element, port);
		}
		void IPortVisitor.Visit(CirclePort port) {
			adorner = new CircleConnectTargetAdorner(container, element, port);
		}
		void IPortVisitor.Visit(LinePort port) {
			adorner = new LineConnectTargetAdorner(container, element, port);
		}

        public void Visit(EllipsePort port) {
            adorner = new EllipseConnectTargetAdorner(container, element, port);
        }
        void IPortVisitor.Visit(RectangleFigurePort port) {
			adorner = new RectangleFigureConnectTargetAdorner(container, element, port);
		}
        public void Visit(EllipseFigurePort port) {
            adorner = new EllipseFigureConnectTargetAdorner(container, element, port);
        }
        /// <summary>
        /// Unknown port kinds leave the result null.
        /// </summary>
        void IPortVisitor.VisitUnknown(ConnectionPort port) {
		}

		#endregion
	}
}
