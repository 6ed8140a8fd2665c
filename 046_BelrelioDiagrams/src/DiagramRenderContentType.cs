/*
 * Output formats accepted by the render helpers: PNG, JPEG, SVG, HTML.
 */
namespace Belrelio.Diagrams
{
    public enum DiagramRenderContentType { Png, Jpeg, Svg, Html }
}
