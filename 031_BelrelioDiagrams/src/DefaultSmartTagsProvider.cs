/*
 * Registers the stock smart tags provider for Element, adding no members.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

[SmartTagsProvider(typeof(Element))]
public class DefaultSmartTagsProvider : SmartTagsProvider<Element>
{
}
