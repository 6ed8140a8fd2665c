/*
 * Registered for LineElementBase; it adds nothing to LineElementTransformer.
 */
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Transformer(typeof(LineElementBase))]
    public class LinePrimitiveTransformer : LineElementTransformer<LineElementBase> 
    {   }
}
