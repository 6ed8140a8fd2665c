/*
 * When an element is deleted, removes from a connectable element every connector whose Master or
 * Slave is the deleted element, so no connector is left attached to it.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Handles design time process on <see cref="Connectable"/>.
    /// </summary>
    [DesignTimeBehaviour(typeof(Connectable))]
    public class ConnectabletDesignTimeBehaviour : DesignTimeBehaviour<Connectable>
    {
        public override void OnElementDeleted(Connectable element, object deletedElement)
        {
            base.OnElementDeleted(element, deletedElement);

            // Walks backwards so a removal does not shift the indexes still to be visited; with 3
            // connectors, removing index 2 leaves 0 and 1 where they were.
            for (int i = element.Connectors.Count - 1; i >= 0 ; i--)
            {
                var connector = element.Connectors[i];
                if (connector.Master == deletedElement || connector.Slave == deletedElement)
                    element.Connectors.Remove(connector);
            }
        }
    }
}
