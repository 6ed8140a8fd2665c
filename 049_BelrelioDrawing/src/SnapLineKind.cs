/*
 * Snap line kinds: edge, center, custom and control, stored as 0 to 3.
 */
namespace Belrelio.Drawing
{
	public enum SnapLineKind
	{
		Edge = 0,
		Center = 1,
		Custom = 2,
		Control = 3
	}
}
