namespace Belrelio.Drawing;

/// <summary>
/// A layer of the root element; its children are the shapes drawn on it.
/// </summary>
public interface ILayer : ICompositeDrawingElement
{
}
