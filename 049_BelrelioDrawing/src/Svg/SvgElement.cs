/*
 * Holds an element's id and tag as two settable strings.
 */
namespace Belrelio.Drawing.Svg
{
    public class SvgElement
    {
        public string Id { get; set; }
        public string Tag { get; set; }
    }
}
