using Belrelio.Serialization;
using System.Runtime.CompilerServices;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a TQM two-part function flowchart element.
    /// </summary>
    [StoredClass("Tqm.TwoPartFunction")]
    public class TqmTwoPartFunction : RectangleCompositeBlock
    {
        /// <summary>
        /// Builds an instance of the <see cref="TqmTwoPartFunction"/> class with the specified size and style name.
        /// </summary>
        /// <param name="size">The size of the TQM two-part function.</param>
        /// <param name="styleName">The name of the style for the TQM two-part function.</param>
        /// <returns>An instance of the <see cref="TqmTwoPartFunction"/> class with the specified size and style name.</returns>
        public static TqmTwoPartFunction BuildTqmTwoPartFunction(Vector2D size, string styleName)
        {
            // Size is set before the parts are added, so the layout call below works from the
            // final size.
            TqmTwoPartFunction result = new TqmTwoPartFunction { Size = size };

            // The portions come out as 1.0 and then 3.0, so the first part is the smaller one.
            for (int i = 0; i < 2; ++i)
                result.Elements.Add(new TqmTwoPartFunctionPart { Portion = 1.0 + 2.0 * i, StyleName = styleName });

            // This lays out the parts after both are added, so the block is returned with its
            // parts positioned.
            result.OnLayout();
            return result;
        }
    }
}
