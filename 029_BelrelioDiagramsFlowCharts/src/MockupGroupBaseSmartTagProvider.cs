/*
 * Builds the smart-tag menu for mockup groups: when the element allows it, Horizontal and Vertical
 * orientation commands and a separator are put ahead of the entries the base mockup provider adds.
 */
using System.Collections.Generic;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Smart tag provider for MockupGroupBase.
    /// </summary>
    [Drawing.SmartTagsProvider(typeof(MockupGroupBase))]
    public class MockupGroupBaseSmartTagProvider : MockupSmartTagProvider<MockupGroupBase>
    {
        #region Public Methods

        /// <summary>
        /// Gets the smart tags.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="items">The items.</param>
        public override void GetSmartTags(MockupGroupBase element, IList<SmartTagItem> items)
        {
            // Groups that cannot change orientation get neither the commands nor the separator.
            if (element.CanChangeOrientation)
            {
                items.Add(new SmartTagCommandItem(Localize("Horizontal"), "",
                    () => element.Orientation = Direction.Horizontal));

                items.Add(new SmartTagCommandItem(Localize("Vertical"), "",
                    () => element.Orientation = Direction.Vertical));

                items.Add(new SmartTagSeparatorItem());
            }

            // The base call comes last, so the orientation commands sit at the top of the list.
            base.GetSmartTags(element, items);
        }

        #endregion
    }
}
