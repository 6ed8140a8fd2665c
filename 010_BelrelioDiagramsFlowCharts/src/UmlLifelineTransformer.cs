/*
 * Maps a lifeline to logical bounds using only its two ends, and maps bounds and affine transforms
 * back onto those ends.
 */
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio;

namespace Belrelio.Diagrams.FlowCharts
{
	[Transformer(typeof(UmlLifeline))]
	public class UmlLifelineTransformer : Transformer<UmlLifeline>
	{

		public override LogicalBounds GetLogicalBounds()
		{
			// The ends only, not the control points, since SetLogicalBounds puts the ends on the corners.
			Rectangle2D boundingBox = new Rectangle2D(Element.StartPoint, Element.EndPoint - Element.StartPoint).GetPositiveRectangle();
			return new LogicalBounds(
				boundingBox.Location,
				boundingBox.Size,
				0);
		}
		
		public override void SetLogicalBounds(LogicalBounds newLogicalBounds)
		{
			// Start always lands top-left and end bottom-right, so any earlier orientation is lost
			// and the control points are reset.
			Element.StartPoint = newLogicalBounds.GetTopLeft();
			Element.EndPoint = newLogicalBounds.GetBottomRight();
			Element.ResetControlPoints();
		}
		
		public override void ApplyAffineTransform(AffineTransform transform)
		{
			// Only the ends move here; unlike SetLogicalBounds, the control points are not reset.
			Element.StartPoint = transform.Apply(Element.StartPoint);
			Element.EndPoint = transform.Apply(Element.EndPoint);
		}
	}
}
