/*
 * Creates the connection used when auto-connecting from a UmlActor. It is named with the localized
 * "Connection" string, styled "Connection", and given defaults when an IDefaultValuesService is
 * registered. Its Arrow4 end cap is set after those defaults.
 */
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{
  [AutoConnectable(typeof(UmlActor))]
  public class UmlActorAutoConnectable : AutoConnectable<UmlActor>
  {
    public override IConnection CreateConnection(UmlActor element)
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
      connection.EndCap = LineCap.Arrow4;

      return connection;
    }
  }
}
