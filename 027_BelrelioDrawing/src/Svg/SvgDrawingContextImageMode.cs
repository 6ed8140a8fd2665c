/*
 * Chooses whether an SVG drawing context embeds images or refers to external image files.
 */
using Belrelio.Drawing.Toolset;

namespace Belrelio.Drawing.Svg
{
    public enum SvgDrawingContextImageMode
    {
        EmbeddedImages,
        ExternalImages
    }
}
