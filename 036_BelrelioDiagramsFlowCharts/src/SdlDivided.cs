using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass ("Sdl.Divided")]
    public class SdlDivided:RectangleCompositeBlock
    {
        /// <summary>
        /// Builds an SDL divided block of the given size with two parts, portions 1 and 3, that
        /// share one style name.
        /// </summary>
        public static SdlDivided BuildSdlDivided (Vector2D size, string styleName)
        {
            var res = new SdlDivided ()
                          {
                              Size = size
                          };
            res.Elements.Add (new SdlDividedPart () {Portion = 1, StyleName = styleName});
            res.Elements.Add (new SdlDividedPart () {Portion = 3, StyleName = styleName});
            // Layout runs after both parts are added, so it sees both portions.
            res.OnLayout ();
            return res;
        }
    }
}
