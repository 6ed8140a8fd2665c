/*
 * Two handles set a Greek cross's arm offsets: one slides along the y = 0 edge for
 * AbsoluteDisplacementX, the other along the x = 0 edge for AbsoluteDisplacementY.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(GreekCross))]
	public class GreekCrossAdornersProvider : AdornersProvider<GreekCross>
	{
		public override void GetAdorners(GreekCross element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetDisplacementXControlPoint, this.SetDisplacementXControlPoint, "Location,Size,Rotation,DisplacementX");
			this.AddAdornerPoint(adorners, element, this.GetDisplacementYControlPoint, this.SetDisplacementYControlPoint, "Location,Size,Rotation,DisplacementY");
		}

		public Vector2D GetDisplacementXControlPoint(GreekCross element)
		{
			// The handle sits at (AbsoluteDisplacementX, 0), so the setter's raw copy of X makes
			// the pair exact inverses along that edge.
			return element.ToExternalCoords(new Vector2D(element.AbsoluteDisplacementX, 0));
		}

		public void SetDisplacementXControlPoint(GreekCross element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value);
			// The internal X is stored unchanged and the Y of the drag is dropped.
			element.AbsoluteDisplacementX = internalPoint.X;
		}

		public Vector2D GetDisplacementYControlPoint(GreekCross element)
		{
			return element.ToExternalCoords(new Vector2D(0, element.AbsoluteDisplacementY));
		}

		public void SetDisplacementYControlPoint(GreekCross element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value);
			// Likewise, only the internal Y is stored and the X of the drag is dropped.
			element.AbsoluteDisplacementY = internalPoint.Y;
		}
	}
}
