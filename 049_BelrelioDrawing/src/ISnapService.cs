/*
 * Snapping for points, sizes and snap lines with an offset and sensitivity, a call that starts a
 * snap session for given elements, and drawing unit, scale, snap angle and grid settings.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public interface ISnapService
	{
		Vector2D SnapPoint(Vector2D point);
		Vector2D SnapSize(Vector2D size);
	
		void NewSnapSession(IEnumerable<IDrawingElement> elements);
		
		SnapData Snap(IEnumerable<SnapLine> snapLines, Vector2D offset, double sensitivity);
	
		MeasureUnit DrawingMeasureUnit { get; }
		double Scale { get; }

		double SnapAngle { get; }
		bool DynamicGrid { get; }
	}
}
