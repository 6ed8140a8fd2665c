/*
 * Two image modes, EmbeddedImages and ExternalImages, with EmbeddedImages as value 0.
 */
namespace Belrelio.Drawing
{
    public enum InpaceImageMode
    {
        EmbeddedImages,
        ExternalImages
    }
}
