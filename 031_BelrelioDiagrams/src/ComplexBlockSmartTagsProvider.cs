using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents a smart tags provider for the <see cref="ComplexBlock"/>
    /// </summary>
    [SmartTagsProvider(typeof(ComplexBlock))]
    public class ComplexBlockSmartTagsProvider : SmartTagsProvider<ComplexBlock>
    {
        /// <inheritdoc/>
        public override void GetSmartTags(ComplexBlock element, IList<SmartTagItem> items)
        {
            base.GetSmartTags(element, items);
            // The command works on the current selection rather than on the element passed in; it
            // only acts when that selection is one complex block.
            items.Add(new SmartTagCommandItem("Take to pieces", () => ComplexBlockUtilities.TakeToPieces(Container)));
        }
    }
}
