/*
 * Offers smart tags for a path shape block: activate the shape editing tool, open the text editor
 * with no starting text, and reset rotation when the block is rotated.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[SmartTagsProvider(typeof(PathShapeBlock))]
public class PathShapeBlockSmartTagsProvider : SmartTagsProvider<PathShapeBlock>
{
    public override void GetSmartTags(PathShapeBlock element, IList<SmartTagItem> items)
    {
        items.Add(new SmartTagCommandItem("Edit shape", "", () =>
        {
            Container.Resolve<IProvideBeziergonTool>().ShapeTool.IsActive = true;
        }));
        items.Add(new SmartTagCommandItem("Edit text", "", () =>
        {
            Container.Resolve<IDesignTimeBehaviour>(element).ShowEditor(null);
        }));
        // The comparison with 0 is exact, so any nonzero rotation shows the reset item.
        if (element.Rotation != 0)
            items.Add(new SmartTagCommandItem("Reset rotation", "", () => { element.Rotation = 0; }));
    }
}
