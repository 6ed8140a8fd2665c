using Belrelio.Drawing;
using Belrelio.Dispatch;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Calls are dispatched on the drawing element type.
    /// </summary>
    [DispatchInterface(Key = typeof(IDrawingElement))]
    public interface IAdornersFactory
    {
        Adorner CreateConnectAdornerGroup(IDrawingElement element, string triggers);
    }
}
