/*
 * Combines read access to a PathShapeTool with a parameterless CropPicture operation.
 */
using Belrelio.Drawing;

namespace Belrelio.Diagrams;

public interface IProvideBeziergonTool {
	PathShapeTool ShapeTool { get; }

	void CropPicture();
}
