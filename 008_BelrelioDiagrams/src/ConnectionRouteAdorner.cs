/*
 * Forwards all adorner behaviour for one connection to a curved, straight or stepped route
 * adorner, picked from the connection's current route type each time Child is read. The three
 * candidates are built once in the constructor and share the same container and connection, so
 * changing the route type swaps handles without rebuilding them.
 */
using System;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public class ConnectionRouteAdorner : DecoratorAdorner
	{
		private Connection connection;
		private CurvedRouteAdorner curvedRouteAdorner;
		private StraightRouteAdorner straightRouteAdorner;
		private SteppedRouteAdorner steppedRouteAdorner;

		public ConnectionRouteAdorner(IContainer container, Connection connection) : base(container)
		{
			this.connection = connection;
			this.curvedRouteAdorner = new CurvedRouteAdorner(this.Container, connection);
			this.straightRouteAdorner = new StraightRouteAdorner(this.Container, connection);
			this.steppedRouteAdorner = new SteppedRouteAdorner(this.Container, connection);
		}

		/// <summary>
		/// Any route type not listed here throws InvalidOperationException rather than falling back
		/// to a default adorner.
		/// </summary>
		protected override Adorner Child
		{
			get
			{
				switch (this.connection.RouteType)
				{
					case ConnectionRouteType.Curved:
						return curvedRouteAdorner;

					case ConnectionRouteType.StraightLine:
					case ConnectionRouteType.Straight:
						return straightRouteAdorner;

					case ConnectionRouteType.ToLeftToRightENL:
					case ConnectionRouteType.Stepped:
						return steppedRouteAdorner;

					default:
						throw new InvalidOperationException();
				}
			}
		}
	}
}
