/*
 * Names three fill kinds: transparent, solid and gradient.
 */
namespace Belrelio.Drawing
{
	public enum FillType
	{
		Transparent,
		Solid,
		Gradient

	}
}
