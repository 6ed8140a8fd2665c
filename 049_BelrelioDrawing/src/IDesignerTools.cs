/*
 * Gives access to the designer's select, pan, dynamic zoom and beziergon tools.
 */
namespace Belrelio.Drawing
{
	public interface IDesignerTools
	{
		Tool SelectTool { get; }
		Tool PanTool { get; }
		Tool DynamicZoomTool { get; }
		Tool BeziergonTool { get; }
	}
}
