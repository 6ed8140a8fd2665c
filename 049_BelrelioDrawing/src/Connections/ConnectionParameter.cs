/*
 * Common base for port-specific position values, giving each subtype Sealable behaviour.
 */
namespace Belrelio.Drawing.Connections
{
    public abstract class ConnectionParameter : Sealable
    {
        protected ConnectionParameter()
        {
        }
    }
}
