/*
 * While a hitch is dragged, its center port snaps to nearby line ports. StartTransform must run
 * first, because it creates the connect-target manager and captures the view surface that Move
 * uses. EndTransform removes the connect highlights and drops the manager.
 */
using System.Windows;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FloorPlans
{
	[MoveBehaviour(typeof(FloorPlanHitch))]
	public class FloorPlanHitchMoveBehaviour : MoveBehaviour<FloorPlanHitch>
	{
		ConnectTargetsManager manager;
		IViewSurface viewSurface;

		public override void StartTransform()
		{
			base.StartTransform();
			this.manager = new ConnectTargetsManager(Container, Element);
			this.viewSurface = Container.Resolve<IViewService>().ViewSurface;
		}

		public override void Move(Vector2D delta)
		{
			base.Move(delta);

			// Adorner updates work in view coordinates, while the connection attempt uses the
			// model-space center. Both are filtered to LinePort targets only.
			var p = Element.Center;
			var viewP = viewSurface.View.ToView(p);
			manager.UpdateAdorners(viewP, port => port is LinePort);

			manager.TryConnect(Element.CenterPort, p, port => port is LinePort);
		}

		public override void EndTransform()
		{
			base.EndTransform();
			manager.RemoveConnectAdorners();
			manager = null;
		}
	}
}
