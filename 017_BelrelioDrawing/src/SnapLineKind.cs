/*
 * Snap line kinds: edge, center, or custom.
 */
namespace Belrelio.Drawing
{
    public enum SnapLineKind
    {
        Edge,
        Center,
        Custom
    }
}
