/*
 * Placement options for a text hint adorner: under, center or over.
 */
namespace Belrelio.Drawing
{
	public enum TextHintAdornerPosition
	{
		Under = 0,
		Center = 1,
		Over = 2
	}
}
