/*
 * Shared drag lifecycle for route handles. Start opens content manipulation, a transaction and an
 * operation, then snapshots the custom route. Each move snaps the mouse position and passes it to
 * UpdateRoute. End commits and cancel rolls back, closing the three in reverse order.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
	public abstract class RouteMoveOperationBase : OperationHandle
	{
		/// <summary>
		/// Captured once at start through CustomRouteCorrecting; subclasses rebuild the route from
		/// it on every move, so moves do not accumulate.
		/// </summary>
		protected CustomRoute StartRoute;

		protected abstract void UpdateRoute(Vector2D point);

		public RouteMoveOperationBase(IContainer container, Connection connection, int index) : base(container)
		{
			this.Connection = connection;
			this.Index = index;
		}

		protected Connection Connection { get; }

		protected int Index { get; }

		protected override void OnStartOperation(MouseData data)
		{
			this.ViewModel.StartContentManipulation();
			this.ChangeTracker.BeginTransaction();
			this.ChangeTracker.BeginOperation();
			this.StartRoute = CustomRouteCorrecting(this.Connection.CustomRoute);
		}

		protected override void OnProceedOperation(MouseData data)
		{
			UpdateRoute(this.SnapService.SnapPoint(this.ViewModel.ToModel(data.Position)));
		}

		protected override void OnEndOperation(MouseData data)
		{
			this.ChangeTracker.EndOperation();
			this.ChangeTracker.CommitTransaction();
			this.ViewModel.EndContentManipulation();
		}

		protected override void OnCancelOperation(MouseData data)
		{
			this.ChangeTracker.EndOperation();
			this.ChangeTracker.RollbackTransaction();
			this.ViewModel.EndContentManipulation();
		}

		protected virtual CustomRoute CustomRouteCorrecting(CustomRoute customRoute)
		{
			return customRoute;
		}
	}
}
