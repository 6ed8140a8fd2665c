/*
 * Callbacks a drop target receives during a drag; OnDrag reports the resulting DragDropState.
 */
namespace Belrelio.Drawing
{
	public interface IDropTarget
	{
		void OnDragEnter(Vector2D point, object dragObject);
		void OnDragLeave(Vector2D point, object dragObject);
		DragDropState OnDrag(Vector2D point, object dragObject);
		void OnDragEnd(Vector2D point, object dragObject);
	}
}
