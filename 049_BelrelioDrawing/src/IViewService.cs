/*
 * Holds the current tool, the view and the surface it is shown on.
 */
namespace Belrelio.Drawing
{
	public interface IViewService
	{
		Tool Tool { get; set; }
		View View { get; }
		IViewSurface ViewSurface { get; set; }
	}
}
