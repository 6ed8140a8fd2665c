/*
 * Zooms the view by vertical dragging. The press records the point and current scale, and every
 * move while pressed sets the zoom relative to that start, anchored at the press point, without
 * using the base handle logic.
 */
using System;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Drawing
{
	public class DynamicZoomTool: BasicTool
	{
		private const double scaleFactor=0.01;
		public DynamicZoomTool(IContainer container):base(container)
		{
		}

		private bool mousePressed=false;
		private Vector2D startPoint;
		private double startScale;

		public override void MouseDown(MouseData data)
		{
			mousePressed=true;
			startPoint=data.Position;
			startScale=this.ViewService.ViewModel.Zoom.Scale;
		}

		public override void MouseMove(MouseData data)
		{
			if(mousePressed)
			{
				double max = 10;
				double min = 0.1;

				// Moving up zooms in: startScale 1.0 and a 50-pixel rise give 1.0*(1+50*0.01)=1.5,
				// clamped to 0.1..10.
				double zoom = startScale * (1.0+(startPoint.Y-data.Position.Y) * scaleFactor);

				ViewService.ViewModel.ChangeZoom(startPoint,Math.Min(max,Math.Max(min,zoom)));
			}
		}

		public override void MouseUp(MouseData data)
		{
			mousePressed=false;
		}
	}
}
