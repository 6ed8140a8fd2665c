/*
 * Registers the stock line-element transformer for LineElementBase without adding any behaviour.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[Transformer(typeof(LineElementBase))]
public class LinePrimitiveTransformer : LineElementTransformer<LineElementBase>
{
}
