/*
 * Builds the smart-tag menu for a path shape block. Edit shape activates the shape tool from
 * IProvideBeziergonTool, and edit text opens the design-time editor with no start text. A
 * reset-rotation item appears only when the block is rotated.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[SmartTagsProvider(typeof(PathShapeBlock))]
	public class PathShapeBlockSmartTagsProvider : SmartTagsProvider<PathShapeBlock>
	{
		public override void GetSmartTags(PathShapeBlock element, IList<SmartTagItem> items)
		{
			items.Add(new SmartTagCommandItem("Edit shape", "", () =>
				Container.Resolve<IProvideBeziergonTool>().ShapeTool.IsActive = true
				));
			items.Add(new SmartTagCommandItem("Edit text", "", () =>
				Container.Resolve<IDesignTimeBehaviour>(element).ShowEditor(null)));

			if (element.Rotation != 0)
				items.Add(new SmartTagCommandItem("Reset rotation", "",
					() => element.Rotation = 0));
		}
	}
}
