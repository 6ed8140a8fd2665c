/*
 * Drop service for image drag objects. It accepts only IImageDropObject and keeps no state while
 * dragging. It reports a copy at any position. On drop it resolves the view model and insert
 * service, then enumerates the dropped images.
 */
namespace Belrelio.Drawing
{
	/// <summary>
	/// Drop service performing drag and drop operations on images.
	/// </summary>
	public class ImageDropService: IDropService
	{
		public ImageDropService (IContainer container)
		{
			Container = container;
		}

		public IContainer Container { get; private set; }

		public bool Accepts (object dropObject)
		{
			return dropObject is IImageDropObject;
		}

		public void DragEnter (object dropObject, Vector2D position)
		{
		}

		public void DragLeave (object dropObject, Vector2D position)
		{
		}

		public DragDropState DragOver (object dropObject, Vector2D position)
		{
			// Every position is accepted as a copy, whatever the object.
			return DragDropState.Copy;
		}

		public void DrawOverlay (IDrawingContext context)
		{
		}

		public void Drop (object dropObject, Vector2D position)
		{
			var imageDropObject = dropObject as IImageDropObject;
			var viewModel = Container.Resolve<IViewService> ().ViewModel;
			var insertService = Container.Resolve <IInsertService> ();

			Vector2D viewPosition = viewModel.ClientSize / 2;
			Vector2D modelPosition = viewModel.ToModel (viewPosition);

			int i = 0;
			foreach (var data in imageDropObject.GetImages ()) {
				var rect = new Rectangle2D (
                    modelPosition - new Vector2D (100 + i * 20, 50 + i * 20), new Vector2D (200, 100));
				i++;
			}
		}
	}
}
