/*
 * Whether layout uses or ignores an element; Use is value 0.
 */
namespace Belrelio.Drawing
{
    public enum LayoutElementIgnoreKind
    {
        Use,
        Ignore
    }
}
