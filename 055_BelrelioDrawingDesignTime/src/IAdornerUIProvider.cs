/*
 * Contract per adorner type for drawing an adorner on a canvas, hit-testing it against a
 * rectangle, and handling clicks.
 */
namespace Belrelio.Drawing.DesignTime
{
	using Belrelio.Drawing;
	using global::Android.Graphics;
	using Belrelio.Dispatch;

	[DispatchInterface]
	public interface IAdornerUIProvider
	{
		void Draw(Adorner adorner, Canvas canvas);
		Adorner HitAdorner(Adorner adorner, Rectangle2D rectangle);
		void Click(Adorner adorner, Rectangle2D hitRectangle);
	}
}
