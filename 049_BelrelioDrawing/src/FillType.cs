/*
 * Fill kinds: transparent, solid or gradient, stored as 0 to 2.
 */
namespace Belrelio.Drawing
{
	public enum FillType
	{
		Transparent = 0,
		Solid = 1,
		Gradient = 2
	}
}
