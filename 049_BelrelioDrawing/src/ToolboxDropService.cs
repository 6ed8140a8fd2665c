/*
 * Drop target for toolbox items and for files dragged in from outside. Dragging an item in creates
 * a shape at the snapped point, opens a transaction and adds the shape to the root. DragOver moves
 * the shape, DragLeave rolls the transaction back, and Drop commits it and selects the shape.
 * DropFromSystem inserts every file that decodes as a bitmap as a picture.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Belrelio.Drawing
{
	public class ToolboxDropService : IDropService
	{
		private IDrawingElement newShape;
		private IInitializer initializer;
		private View view;
		private ChangeTracker changeTracker;
		private MoveOperation operation;

		public ToolboxDropService(IContainer container)
		{
			this.Container = container;
		}

		public IContainer Container
		{
			get;
			private set;
		}

		#region IDropService Members

		public bool Accepts(object dropObject)
		{
			return dropObject is ToolboxItem;
		}

		public void DragEnter(object dropObject, Vector2D position)
		{
			var item = dropObject as ToolboxItem;
			if (item != null)
			{
				// Only the first object the item creates is used; if it is not an IDrawingElement,
				// newShape is null.
				newShape = item.Create(Container)[0] as IDrawingElement;

				initializer = Container.Resolve<IInitializer>(newShape);
				view = Container.Resolve<IViewService>().View;
				changeTracker = Container.Resolve<ChangeTracker>();
				var modelPos = view.ToModel(position);
				initializer.Drop(Container.Resolve<ISnapService>().SnapPoint(modelPos));
				operation = new MoveOperation(newShape, Container, view.GetRootElement().Elements.GetLeafsInTree(), view.SizeToModel(10));
				operation.Start(modelPos);
				changeTracker.BeginTransaction();
				changeTracker.BeginOperation();
				view.GetRootElement().Elements.Add(newShape);
			}
		}

		public void DragLeave(object dropObject, Vector2D position)
		{
			if (operation != null)
			{
				operation.End();
				changeTracker.EndOperation();
				// Rolls back instead of committing, so leaving the drop area discards the shape
				// added on DragEnter.
				changeTracker.RollbackTransaction();
			}
		}

		public DragDropState DragOver(object dropObject, Vector2D position)
		{
			if (operation != null)
			{
				var modelPos = view.ToModel(position);
				operation.Move(modelPos);
			}
			return DragDropState.Hidden;
		}

		public void Drop(object dropObject, Vector2D position)
		{
			if (operation != null)
			{
				operation.End();
				changeTracker.EndOperation();
				changeTracker.CommitTransaction();
				Container.Resolve<SelectionService>().Select(newShape, SelectionMode.Replace);
				// Clearing operation turns later DragOver and Drop calls into no-ops until the
				// next DragEnter.
				operation = null;
			}
		}

		public void DropFromSystem(System.Windows.IDataObject iDataObject, Point point)
		{
			view = Container.Resolve<IViewService>().View;
			changeTracker = Container.Resolve<ChangeTracker>();
			var files = ((FileInfo[])iDataObject.GetData(DataFormats.FileDrop));
			using (changeTracker.BeginTransaction())
			{
				var insert = Container.Resolve<IInsertPicture>(view.GetRootElement());
				var mpos = view.ToModel(point);
				// This offset from the drop point grows by 30 in both axes after each valid image,
				// so the third image lands at the drop point plus (60, 60).
				var position = new Vector2D(0, 0);
				foreach (var file in files)
				{
					byte[] buffer;
					using (var stream = file.OpenRead())
					{
						buffer = new byte[stream.Length];
						stream.Read(buffer, 0, (int)stream.Length);
					}
					bool valid;
					// The BitmapImage only checks that the bytes decode. On failure the file is
					// skipped and the offset does not advance.
					try
					{
						var image = new BitmapImage();
						image.SetSource(new MemoryStream(buffer));
						valid = true; 
					}
					catch
					{
						valid = false;
					}
					if (valid)
					{
						insert.InsertPicture(view.GetRootElement(), mpos + position, buffer);
						position = position + new Vector2D(30, 30);
					}
				}
			}
		}

		#endregion
	}
}
