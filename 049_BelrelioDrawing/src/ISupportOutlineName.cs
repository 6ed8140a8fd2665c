/*
 * Element that supplies its own outline name.
 */
namespace Belrelio.Drawing;

public interface ISupportOutlineName
{
    string OutlineName { get; }
}
