/*
 * Creates the connection used when a composite block is auto-connected: a new Connection with a
 * localized name and the "Connection" style. Default values are applied to it only if a
 * default-values service is registered.
 */
using System.Text;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    [AutoConnectable(typeof(CompositeBlock))]
    public class CompositeBlockAutoConnectable : AutoConnectable<CompositeBlock>
    {
        public override IConnection CreateConnection(CompositeBlock element)
        {
            Connection connection = new Connection() { Name = LocalizationService.Current.GetString("Design", "Connection", "Connection"), StyleName = "Connection" };
            IDefaultValuesService defaultValues = Container.ResolveOptional<IDefaultValuesService>();
            if (defaultValues != null)
            {
                defaultValues.SetDefaultValuesTo(connection);
            }
            return connection;
        }
    }
}
