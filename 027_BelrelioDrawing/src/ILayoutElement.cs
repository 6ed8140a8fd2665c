/*
 * Reports an element's layout group kind and whether layout uses or ignores it.
 */
namespace Belrelio.Drawing
{
    public interface ILayoutElement
    {
        LayoutElementGroupKind LayoutElementGroupKind { get; }
        LayoutElementIgnoreKind LayoutElementIgnoreKind { get; }
    }
}
