/*
 * Combines several drop services into one. On DragEnter, the first service in list order that
 * accepts the object becomes current. DragOver, DragLeave, Drop and DrawOverlay then go only to
 * that service. Because current carries state between calls, DragEnter must precede the others for
 * them to reach any service, and DragLeave and Drop clear it.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public class CompositeDropService : IDropService
	{
		List<IDropService> Services;
		/// <summary>
		/// Service picked by the last accepting DragEnter; null before any, and after DragLeave or
		/// Drop.
		/// </summary>
		IDropService current;

        public CompositeDropService(IEnumerable<IDropService> services)
        {
            // The sequence is enumerated once into a list here; the order it yields sets the
            // accept priority.
            Services = new List<IDropService>(services);
        }

        public bool Accepts(object dropObject)
		{
			foreach (var service in Services)
			{
				if (service.Accepts(dropObject))
				{
					return true;
				}
			}
			return false;
		}

		public void DragEnter(object dropObject, Vector2D position)
		{
			// When no service accepts, the loop ends without assigning current.
			foreach (var service in Services)
			{
				if (service.Accepts(dropObject))
				{
					current = service;
					service.DragEnter(dropObject, position);
                    return;
				}
			}
		}

		public void DragLeave(object dropObject, Vector2D position)
		{
			if (current != null)
			{
				current.DragLeave(dropObject, position);
				current = null;
			}
		}

		public DragDropState DragOver(object dropObject, Vector2D position)
		{
			if (current != null)
			{
				return current.DragOver(dropObject, position);
			}
			// Reports NotAllowed when no service accepted the object on enter.
			return DragDropState.NotAllowed;
		}

		public void Drop(object dropObject, Vector2D position)
		{
			if (current != null)
			{
				current.Drop(dropObject, position);
				// Cleared after the drop so a later DragOver without a new DragEnter reports
				// NotAllowed.
				current = null;
			}
		}

		public void DrawOverlay(IDrawingContext context)
		{
			if (current != null)
			{
				current.DrawOverlay(context);
			}
		}
	}
}
