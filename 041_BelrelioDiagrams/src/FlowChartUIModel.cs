/*
 * Offers commands that rearrange or reconnect the elements on the parent document's page. Each
 * layout command calls one GraphLayoutEngine method inside a change-tracker transaction. The
 * elements it passes come from GetElements: the current selection when more than one drawing
 * element is selected, otherwise every element on the page. The page, the selection and the change
 * tracker are all read through the parent DocumentModel on each access. MakeAutoPorts walks every
 * connection on the page and, for each end, may move it onto a figure port.
 */
using System.Linq;
using System.Collections.Generic;

using Belrelio.Drawing;
using Belrelio.Diagrams.UI;
using Belrelio.Drawing.UI;
using Belrelio.Drawing.Connections;

using Belrelio.Diagrams.FlowCharts;

namespace Belrelio.Diagrams
{
	public class FlowChartUIModel: SubModel<DocumentModel>
	{
		public FlowChartUIModel(IContainer container, DocumentModel parentModel, string name): base(container, parentModel, name)
		{
		}

		protected SelectionService SelectionService
		{
			get	{	return ParentModel.SelectionService;	}
		}

		protected SelectionPropertyService SelectionProperties
		{
			get	{	return ParentModel.SelectionProperties;	}
		}

		protected Page Page
		{
			get {	return ParentModel.Page;	}
		}

		protected ChangeTracker ChangeTracker
		{
			get	{	return ParentModel.ChangeTracker;	}
		}

		private IEnumerable<IDrawingElement> GetElements()
		{
			// The IsAssignable check guards the Cast below. With one selected element, the layout
			// runs on all page elements; with three selected drawing elements, it runs on only
			// those three.
			if (SelectionService.Selection.Count > 1 && SelectionService.IsAssignable(typeof(IDrawingElement))) {
				return SelectionService.Selection.Cast<IDrawingElement>();
			}
			else {
				return GetAllElements();
			}
		}

		/// <summary>
		/// This is an iterator, so Page.Elements is read only when the layout engine enumerates it,
		/// one element at a time.
		/// </summary>
		private IEnumerable<IDrawingElement> GetAllElements()
		{
			foreach(Element element in Page.Elements) {
				yield return element;
			}
		}
		
		[Command]
		public void RadialGraphLayout()
		{
			// The transaction is disposed when the layout call returns or throws, so every
			// position change it makes happens while the transaction is open.
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.RadialLayout(GetElements(), Container);
			}
		}
		
		[Command]
		public void SpringGraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.SpringLayout(GetElements(), Container);
			}
		}
		
		[Command]
		public void ShuffleGraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.ShuffleLayout(GetElements(), Container);
			}
		}
		
		[Command]
		public void SoftHierarchyGraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.SoftHierarchyLayout(GetElements(), Container);
			}
		}
		
		[Command]
		public void HardHierarchyGraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.HardHierarchyLayout(GetElements(), Container);
			}
		}
		
		[Command]
		public void AlignmentGraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.AlignmentLayout(GetElements(), Container);
			}
		}
		
		[Command]
		public void CompactTreeGraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.CompactTreeLayout(GetElements(), Container);
			}
		}
		
		[Command]
		public void Horizontal1GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				// The Horizontal and Vertical commands differ only in this last argument, 1 to 5,
				// which is passed through unchanged.
				GraphLayoutEngine.HorizontalCellLayout(GetElements(), Container, 1);
			}
		}
		
		[Command]
		public void Horizontal2GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.HorizontalCellLayout(GetElements(), Container, 2);
			}
		}
		
		[Command]
		public void Horizontal3GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.HorizontalCellLayout(GetElements(), Container, 3);
			}
		}
		
		[Command]
		public void Horizontal4GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.HorizontalCellLayout(GetElements(), Container, 4);
			}
		}
		
		[Command]
		public void Horizontal5GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.HorizontalCellLayout(GetElements(), Container, 5);
			}
		}

		[Command]
		public void Vertical1GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.VerticalCellLayout(GetElements(), Container, 1);
			}
		}
		
		[Command]
		public void Vertical2GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.VerticalCellLayout(GetElements(), Container, 2);
			}
		}
		
		[Command]
		public void Vertical3GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.VerticalCellLayout(GetElements(), Container, 3);
			}
		}
		
		[Command]
		public void Vertical4GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.VerticalCellLayout(GetElements(), Container, 4);
			}
		}
		
		[Command]
		public void Vertical5GraphLayout()
		{
			using(ChangeTracker.BeginTransaction()) {
				GraphLayoutEngine.VerticalCellLayout(GetElements(), Container, 5);
			}
		}

		/// <summary>
		/// Returns the first FigurePort among the known ports of the port's owner. The given port
		/// itself can be that match. Returns null when the port or its owner is null, or when the
		/// owner has no figure port.
		/// </summary>
		private FigurePort FindFigurePort(ConnectionPort port)
		{
			if (port == null || port.Owner == null) {
				return null;
			}
			foreach (ConnectionPort p in port.Owner.GetKnownPorts()) {
				if (p is FigurePort) {
					return p as FigurePort;
				}
			}
			return null;
		}

		private void TryReconnectToFigure(ConnectionPort port)
		{
			Connector connector = ConnectionHelper.GetConnector(port);

			// Only the slave end of a connector is moved. A port with no connector, or one that is
			// the master side, is left unchanged.
			if (connector == null || connector.SlavePort != port) {
				return;
			}

			FigurePort figurePort = FindFigurePort(connector.MasterPort);

			if (figurePort != null) {
				// The existing link is removed first, then the port is bound to the figure port on
				// the same owner as the old master.
				ConnectionHelper.Disconnect(connector);
				ConnectionHelper.Connect(figurePort, port);
			}
		}
		
		[Command]
		public void MakeAutoPorts()
		{
			foreach(Element element in Page.Elements) {
				IConnection connection = element as IConnection;

				if (connection != null) {
					// Each end is checked on its own, so one connection can have zero, one or both
					// ends reconnected.
					TryReconnectToFigure(connection.StartPort);
					TryReconnectToFigure(connection.EndPort);
				}
			}
		}
	}
}
