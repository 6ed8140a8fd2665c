/*
 * Kinds of text hint adorner: location, size and rotation.
 */
namespace Belrelio.Drawing
{
	public enum TextHindAdornerKind
	{
		Location = 0,
		Size = 1,
		Rotation = 2
	}
}
