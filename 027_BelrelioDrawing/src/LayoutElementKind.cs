/*
 * The four kinds a layout element can have: Composite, Whole, Ignore or Connection.
 */
namespace Belrelio.Drawing
{
    public enum LayoutElementKind
    {
        Composite,
        Whole,
        Ignore,
        Connection
    }
}
