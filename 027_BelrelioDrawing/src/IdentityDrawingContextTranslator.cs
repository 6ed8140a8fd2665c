/*
 * Adds no members, so it behaves exactly like the DrawingContextTranslator base.
 */
namespace Belrelio.Drawing
{
	public class IdentityDrawingContextTranslator : DrawingContextTranslator
	{
	}
}
