/*
 * Marked for Element by its attribute, it builds the connect adorner group for a drawing element,
 * passing its own container and the trigger string along.
 */
using Belrelio.Drawing;
using Belrelio;
using Belrelio.Dispatch;
using Belrelio.Drawing.Connections;

using Belrelio;
using Belrelio.Drawing.DesignTime;

namespace Belrelio.Diagrams
{
  [AdornersFactory(typeof(Element))]
  public class AdornersFactory : StatelessImplementation, IAdornersFactory
  {
    public Adorner CreateConnectAdornerGroup(IDrawingElement element, string triggers)
    { return new ConnectAdornerGroup(this.Container, element, triggers); }
  }
}
