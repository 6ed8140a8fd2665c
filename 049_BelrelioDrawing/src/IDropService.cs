/*
 * Drag and drop entry points: acceptance check, enter, over, leave and drop with a Vector2D
 * position, plus a separate drop of system data at a Point.
 */
using System.Windows;

namespace Belrelio.Drawing
{
	public interface IDropService
	{
		bool Accepts(object dropObject);
		void DragEnter(object dropObject, Vector2D position);
		void DragLeave(object dropObject, Vector2D position);
		DragDropState DragOver(object dropObject, Vector2D position);
		void Drop(object dropObject, Vector2D position);
		void DropFromSystem(IDataObject iDataObject, Point point);
	}
}
