/*
 * Registers the stock rectangle transformer for RectangleBase with no overrides.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Transformer(typeof(RectangleBase))]
public class RectangleBaseTransformer : RectangleElementTransformer<RectangleBase>
{
}
