/*
 * Binds the base design-time behaviour to Element. For connectables it adds cleanup: when an
 * element is deleted, each connector whose master or slave is that element is removed from the
 * list.
 */
using System.Collections.Generic;
using System.Windows.Measurement;
using System.Windows;


using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using Belrelio;
using Belrelio.Drawing.DesignTime;
using Belrelio.InternalUtilities;

namespace Belrelio.Diagrams
{
  [DesignTimeBehaviour(typeof(Element))]
  public class ElementDesignTimeBehaviour : DesignTimeBehaviour<Element>
  { }

  [DesignTimeBehaviour(typeof(Connectable))]
  public class ConnectabletDesignTimeBehaviour : DesignTimeBehaviour<Connectable>
  {
    public override void OnElementDeleted(Connectable element, object deletedElement)
    {
      base.OnElementDeleted(element, deletedElement);
      // The loop walks backwards so that removing a connector does not shift the indices still to
      // visit.
      for (int i = element.Connectors.Count - 1; i >= 0; i--)
      {
        Connector connector = element.Connectors[i];
        if (connector.Master == deletedElement || connector.Slave == deletedElement)
          element.Connectors.Remove(connector);
      }
    }
  }
}
