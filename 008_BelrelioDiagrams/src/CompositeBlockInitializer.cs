/*
 * When a composite block is dropped, it and its fixed-size parts are scaled five times and the
 * block is centred on the drop point. Every part's font size is then set to 10.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(CompositeBlock))]
    public class CompositeBlockInitializer : Initializer<CompositeBlock>
    {
        public override void Drop(CompositeBlock element, Vector2D point)
        {
            element.Size *= 5.0;
            element.Location = point - element.Size / 2;
            foreach (CompositeBlockPartBase part in element.Elements)
            {
                part.FontSize = 10;
                FixedSizeCompositeBlockPart fixedPart = part as FixedSizeCompositeBlockPart;
                if (fixedPart != null)
                {
                    fixedPart.Size *= 5.0;
                }
            }
        }
    }
}
