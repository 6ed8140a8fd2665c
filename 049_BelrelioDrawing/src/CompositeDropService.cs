/*
 * Combines several drop services into one. At DragEnter it picks the first service, in
 * construction order, whose Accepts returns true and keeps it in current. DragOver, DragLeave and
 * Drop then go to that service. DragLeave and Drop clear current, so each drag must begin with
 * DragEnter.
 */
using Belrelio;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class CompositeDropService : IDropService
    {
        private List<IDropService> Services;
        private IDropService current;

        public CompositeDropService(IEnumerable<IDropService> services)
        {
            // The list constructor copies the sequence, so the order and contents are fixed at
            // construction.
            Services = new List<IDropService>(services);
        }

        public bool Accepts(object dropObject)
        {
            foreach (var service in Services)
            {
                if (service.Accepts(dropObject))
                    return true;
            }
            return false;
        }

        public void DragEnter(object dropObject, Vector2D position)
        {
            foreach (var service in Services)
            {
                if (service.Accepts(dropObject))
                {
                    current = service;
                    service.DragEnter(dropObject, position);
                    break;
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
                return current.DragOver(dropObject, position);
            // Either no service accepted the object at enter or the drag has already ended, so the
            // drop is refused.
            return DragDropState.NotAllowed;
        }

        public void Drop(object dropObject, Vector2D position)
        {
            if (current != null)
            {
                current.Drop(dropObject, position);
                current = null;
            }
        }


        public void DropFromSystem(System.Windows.IDataObject iDataObject, System.Windows.Point point)
        {
            // System drops always go to the first service, without calling Accepts and without
            // reading or setting current.
            Services[0].DropFromSystem(iDataObject, point);
        }
    }
}
