/*
 * Port roles; alias members share the base values, so code cannot tell them apart.
 */
namespace Belrelio.Drawing.Connections
{
    public enum ConnectionPortType
    {
        Master,
        Slave,
        Dual,
        Inner = Slave,
        Point = Slave,
        HalfMagnetic = Dual,
        Undefined = Master,
        Normal = Master,
        Input = Master
    }
}
