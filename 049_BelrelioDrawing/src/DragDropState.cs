/*
 * States returned by drag-over calls such as IDropService.DragOver and IDropTarget.OnDrag.
 */
namespace Belrelio.Drawing
{
	public enum DragDropState
	{
		NotAllowed = 0,
		Copy = 1,
		Hidden = 2
	}
}
