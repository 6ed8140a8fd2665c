/*
 * Prepares a dropped composite block: scales it fivefold and centres it on the drop point. It then
 * sets each part's font to 10 and also scales fixed-size parts fivefold.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [Initializer(typeof(CompositeBlock))]
    public class CompositeBlockInitializer : Initializer<CompositeBlock>
    {
        public override void Drop(CompositeBlock element, Vector2D point)
        {
            element.Size *= 5;
            // E.g. size (20, 10) becomes (100, 50); at drop point (300, 200) the location is (250,
            // 175).
            element.Location = point - element.Size / 2;

            foreach (var item in element.Elements)
            {
                item.FontSize = 10;

                if (item is FixedSizeCompositeBlockPart fixeditem)
                    fixeditem.Size *= 5;
            }
        }
    }
}
