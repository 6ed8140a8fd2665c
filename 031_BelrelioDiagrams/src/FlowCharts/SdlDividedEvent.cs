using Belrelio.Drawing;
using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a divided event in the SDL (Specification and Description Language) diagram.
    /// </summary>
    [StoredClass("Sdl.DividedEvent")]
    public class SdlDividedEvent : RectangleCompositeBlock
    {
        /// <summary>
        /// Builds an instance of the <see cref="SdlDividedEvent"/> class with the specified size and style name.
        /// </summary>
        /// <param name="size">The size of the SDL divided event.</param>
        /// <param name="styleName">The name of the style for the SDL divided event.</param>
        /// <returns>An instance of the <see cref="SdlDividedEvent"/> class with the specified size and style name.</returns>
        public static SdlDividedEvent BuildSdlDividedEvent(Vector2D size, string styleName)
        {
            // Size is set before the parts are added, so the layout call below works from the
            // final size.
            SdlDividedEvent result = new SdlDividedEvent { Size = size };

            // The parts are weighted 1.0 and 3.0, so this first part is the smaller one. Both
            // parts share one style name.
            result.Elements.Add(new SdlDividedEventPart { Portion = 1.0, StyleName = styleName });
            result.Elements.Add(new SdlDividedEventPart { Portion = 3.0, StyleName = styleName });

            // This lays out the parts after both are added, so each part has bounds before the
            // block is returned.
            result.OnLayout();
            return result;
        }
    }
}
