/*
 * Registers and resolves tools, either by tool type or by drawing element type.
 */
namespace Belrelio.Drawing
{
	public interface IToolServies
	{
		void RegisterTool(Tool tool);
		T ResolveTool<T>() where T: Tool;
		void RegisterSpecificTool<T>(Tool tool) where T: IDrawingElement;
		Tool ResolveSpecificTool(IDrawingElement element);
	}
}
