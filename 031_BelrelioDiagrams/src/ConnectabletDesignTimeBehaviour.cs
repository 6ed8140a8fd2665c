/*
 * When an element is deleted from the design, removes every connector from a connectable element
 * whose Master or Slave is the deleted element.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams;

[DesignTimeBehaviour(typeof(Connectable))]
public class ConnectabletDesignTimeBehaviour : DesignTimeBehaviour<Connectable>
{
    public override void OnElementDeleted(Connectable element, object deletedElement)
    {
        base.OnElementDeleted(element, deletedElement);
        // Удаляем все линки
        for (int i = element.Connectors.Count - 1; i >= 0; --i)
        {
            var connector = element.Connectors[i];
            // Uses a reference comparison. Walking backwards keeps the indices of unvisited
            // connectors valid after each Remove.
            if (connector.Master == deletedElement || connector.Slave == deletedElement)
                element.Connectors.Remove(connector);
        }
    }
}
