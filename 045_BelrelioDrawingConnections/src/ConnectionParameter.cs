/*
 * Abstract immutable base for per-port position parameters such as LinePortParameter.
 */
namespace Belrelio.Drawing.Connections
{
    public abstract class ConnectionParameter : Immutable
    {
        protected ConnectionParameter()
        {
        }
    }
}
