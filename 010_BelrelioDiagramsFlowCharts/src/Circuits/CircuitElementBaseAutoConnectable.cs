/*
 * Builds the connection that is created when a circuit element is auto-connected. The connection
 * gets a localized name, the "Connection 2" style and hidden loops, and then any registered
 * default values.
 */
using Belrelio.Diagrams;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
namespace Belrelio.Diagrams.FlowCharts.Circuits
{
    [AutoConnectable(typeof(CircuitElementBase))]
    public class CircuitElementBaseAutoConnectable : AutoConnectable<CircuitElementBase>
    {
        public override IConnection CreateConnection(CircuitElementBase element)
        {
            var connection = new Connection() { Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"), StyleName = "Connection 2", ShowLoops = false };
            // The defaults service is optional. Without it the connection keeps only the values
            // set above. With it, the defaults are applied afterwards, so anything the service
            // sets overrides those values.
            var service = Container.ResolveOptional<IDefaultValuesService>();
            if (service != null)
                service.SetDefaultValuesTo(connection);
            return connection;
        }
    }
}
