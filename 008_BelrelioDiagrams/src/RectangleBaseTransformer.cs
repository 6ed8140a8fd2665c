/*
 * Registers the rectangle transformer for RectangleBase without overriding anything.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Transformer(typeof(RectangleBase))]
public class RectangleBaseTransformer : RectangleElementTransformer<RectangleBase>
{
}
