/*
 * Embedded writes images inline as base64; any other value has them saved externally.
 */
namespace Belrelio.Drawing
{
	public enum InpaceImageMode
	{
		EmbeddedImages,
		ExternalImages,
		EmbededBase64 = EmbeddedImages,
		External = ExternalImages,
	}
}
