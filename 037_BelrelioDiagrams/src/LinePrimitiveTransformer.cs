/*
 * Registers the generic line element transformer for LineElementBase and adds no behaviour of its
 * own.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(LineElementBase))]
    public class LinePrimitiveTransformer : LineElementTransformer<LineElementBase>
    {
    }
}
