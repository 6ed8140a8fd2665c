/*
 * Drops a toolbox item onto the drawing as a live preview. On drag enter the shape is created,
 * placed at the pointer, snapped and inserted inside a freshly opened change-tracker transaction
 * and move transaction. Drag over moves it. Drop commits and selects it, while drag leave rolls
 * back the transaction the insertion was made in. The fields share state between these calls and
 * are used only while transaction is non-null. The static HackDropMode is true from drag enter
 * until drop or leave.
 */
using System;

namespace Belrelio.Drawing
{
	/// <summary>
	/// Drop service performing drop operations on controls.
	/// </summary>
	public class ToolboxDropService: IDropService
	{
		public ToolboxDropService (IContainer container)
		{
			Container = container;
		}

		public IContainer Container { get; private set; }

		public bool Accepts (object dropObject)
		{
			return dropObject is ToolboxItem;
		}

		private IDrawingElement newShape;
		private IInitializer initializer;
		private DrawingViewModel view;
		private ChangeTracker changeTracker;
		private MoveTransaction transaction;

		public static bool HackDropMode {
			get;
			set;
		}

		public void DragEnter (object dropObject, Vector2D position)
		{
			var toolboxItem = dropObject as ToolboxItem;
			if (toolboxItem != null) {
				HackDropMode = true;
				// Only the first element the item creates is used.
				newShape = toolboxItem.Create (Container) [0] as IDrawingElement;
				initializer = Container.Resolve<IInitializer> (newShape);
				var snapService = Container.Resolve<ISnapService> ();
				view = Container.Resolve<IViewService> ().ViewModel;
				changeTracker = Container.Resolve<ChangeTracker> ();
				var modelPosition = view.ToModel (position);
				var transformer = Container.Resolve<ITransformer> (newShape);
				// Fix for groups and custom shapes until it is decided that this automatic resizing is a good thing.
				if (toolboxItem is CustomToolboxItem) {
					transformer.Move (snapService.SnapPoint (modelPosition));
				} else {
                    initializer.Drop (snapService.SnapPoint (modelPosition));
				}
                
				var logicalBounds = transformer.GetLogicalBounds ();
				// Snapping applies only to shapes rotated by less than 0.01.
				if (Math.Abs (logicalBounds.Rotation) < 0.01) {
					var point = snapService.SnapPoint (logicalBounds.Location);
					var size = snapService.SnapSize (logicalBounds.Size);
					// A snapped size is kept only if each side changes by under 30%, or that side
					// is under 0.001. Width 95 snapped to 100 changes about 5% and is applied,
					// while 10 snapped to 20 changes 100% and leaves the bounds as they were.
					if ((logicalBounds.Size.X < 0.001 || Math.Abs((size.X - logicalBounds.Size.X) / logicalBounds.Size.X) < 0.3)
						&& (logicalBounds.Size.Y < 0.001 || Math.Abs((size.Y - logicalBounds.Size.Y) / logicalBounds.Size.Y) < 0.3)) {
						transformer.SetLogicalBounds (new LogicalBounds (point, size, 0));
					}
				}
				// The move transaction gets every leaf in the drawing and a distance of 10 view
				// units converted to model size, and starts at the pointer.
				transaction = new MoveTransaction (newShape, Container, view.GetRootElement ().Elements.GetLeafsInTree (), view.SizeToModel (10), MoveAsix.Both);
				transaction.Start (modelPosition);
				view.StartContentManipulation (new[] { newShape });
				changeTracker.BeginTransaction ();
				changeTracker.BeginOperation ();
				// Inserted after the transaction opens, so the insertion falls inside it.
				view.GetRootElement ().InsertElement (newShape);
			}
		}

		public void DragLeave (object dropObject, Vector2D position)
		{
			if (transaction != null) {
				transaction.End ();
				changeTracker.EndOperation ();
				changeTracker.RollbackTransaction ();
				view.EndContentManipulation ();
				// Clearing transaction makes later DragOver, Drop and DrawOverlay calls do nothing
				// until the next DragEnter.
				transaction = null;
				HackDropMode = false;
			}
		}

		public DragDropState DragOver (object dropObject, Vector2D position)
		{
			if (transaction != null) {
				var modelPosition = view.ToModel (position);
				transaction.Move (modelPosition);
			}
			// Hidden is returned whether or not a drag is running.
			return DragDropState.Hidden;
		}

		public void Drop (object dropObject, Vector2D position)
		{
			if (transaction != null) {
				transaction.End ();
				changeTracker.EndOperation ();
				changeTracker.CommitTransaction ();
				view.EndContentManipulation ();
				// The shape is selected only after the commit, replacing the selection.
				Container.Resolve<SelectionService> ().Select (newShape, SelectionMode.Replace);
				transaction = null;
				HackDropMode = false;
			}
		}

		public void DrawOverlay (IDrawingContext context)
		{
			if (transaction != null) {
				transaction.DrawOverlay (context);
			}
		}
	}
}
