/*
 * Adds a "Take to pieces" command after the base provider's smart tags; running it calls
 * ComplexBlockUtilities.TakeToPieces with the provider's Container.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    [SmartTagsProvider(typeof(ComplexBlock))]
    public class ComplexBlockSmartTagsProvider : SmartTagsProvider<ComplexBlock>
    {
        public override void GetSmartTags(ComplexBlock element, IList<SmartTagItem> items)
        {
            base.GetSmartTags(element, items);

            items.Add(new SmartTagCommandItem("Take to pieces", () =>
    {
        ComplexBlockUtilities.TakeToPieces(Container);
    }));
        }
    }
}
