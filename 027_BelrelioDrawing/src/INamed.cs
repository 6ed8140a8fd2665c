/*
 * A single settable string property, Name, for elements that carry a name.
 */
namespace Belrelio.Drawing
{
    public interface INamed
    {
        string Name { get; set; }
    }
}
