/*
 * A drawing element holding child elements, with a flag marking the group inseparable.
 */
namespace Belrelio.Drawing;

public interface ICompositeDrawingElement : IDrawingElement
{
    IDrawingElementList Elements { get; }
    bool Inseparable { get; }
}
