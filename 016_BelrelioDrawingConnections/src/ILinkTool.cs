/*
 * Lets a link tool expose the ConnectTargetsManager that its behaviour uses.
 */
namespace Belrelio.Drawing.Connections
{
    public interface ILinkTool
    {
        ConnectTargetsManager Manager { get; }
    }
}
