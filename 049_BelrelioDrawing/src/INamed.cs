/*
 * Anything that carries a settable name string.
 */
namespace Belrelio.Drawing;

public interface INamed
{
    string Name { get; set; }
}
