/*
 * Builds the connection made when auto-connecting from a UmlActivation. It is named with the
 * localized "Connection" string, styled "Connection", filled with registered defaults if any, and
 * given an arrow end cap.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
  [AutoConnectable(typeof(UmlActivation))]
  public class UmlActivationAutoConnectable : AutoConnectable<UmlActivation>
  {
    public override IConnection CreateConnection(UmlActivation element)
    {
      Connection connection = new Connection
      {
        Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"),
        StyleName = "Connection",
      };

      IDefaultValuesService defaultValuesService = Container.ResolveOptional<IDefaultValuesService>();
      if (defaultValuesService != null)
      {
        defaultValuesService.SetDefaultValuesTo(connection);
      }
      // The cap is set after the defaults so that a default end cap cannot replace it.
      connection.EndCap = LineCap.Arrow4;

      return connection;
    }
  }
}
