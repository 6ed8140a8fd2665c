/*
 * Zooms by dragging the mouse vertically. Pressing records the anchor point and the starting
 * scale, and each move rescales relative to that starting scale around the fixed anchor.
 */
using System.Windows;

namespace Belrelio.Drawing
{
	public class DynamicZoomTool : BasicTool
	{
		private const double scaleFactor = 0.01;
		private bool mousePressed;
		private Point startPoint;
		private double startScale;

		public DynamicZoomTool(IContainer container) : base(container)
		{
		}

		public override void MouseDown(MouseData data)
		{
			mousePressed = true;
			startPoint = (Point)data.Position;
			startScale = ViewSurface.View.Zoom.Scale;
		}

		public override void MouseMove(MouseData data)
		{
			if (mousePressed)
			{
				const double max = 10;
				const double min = 0.1;
				var currentPoint = (Point)data.Position;
				// Each pixel moved up adds 1% of startScale: dragging 50 pixels up gives
				// startScale × 1.5, and 50 down gives × 0.5. The result is then clamped to the
				// range 0.1 to 10.
				var newScale = startScale * (1 + (startPoint.Y - currentPoint.Y) * scaleFactor);
				ViewSurface.View.ChangeZoom(startPoint, System.Math.Min(max, System.Math.Max(min, newScale)));
			}
		}

		public override void MouseUp(MouseData data)
		{
			mousePressed = false;
		}

		public override void SwitchOn()
		{
			base.SwitchOn();
			ViewSurface.SetCursor(CursorStyles.Zoom, this);
		}
	}
}
