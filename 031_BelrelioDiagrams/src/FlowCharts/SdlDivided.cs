/*
 * A composite rectangle that BuildSdlDivided fills with two parts in one style, with portions 1
 * and 3, then lays out once for the given size.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Sdl.Divided")]
    public class SdlDivided:RectangleCompositeBlock
    {
        public static SdlDivided BuildSdlDivided(Vector2D size, string styleName)
        {
            var aResult = new SdlDivided() { Size = size };
            aResult.Elements.Add(new SdlDividedPart() { Portion = 1, StyleName = styleName });
            aResult.Elements.Add(new SdlDividedPart() { Portion = 3, StyleName = styleName });
            // Layout runs after both parts are added, so both are arranged for the given size.
            aResult.OnLayout();
            return aResult;
        }
    }
}
