/*
 * Three handles shape a Maltese cross. Two on the y = 0 and x = 0 edges set AbsoluteDisplacementX
 * and AbsoluteDisplacementY as raw internal coordinates. One on the vertical centre line sets
 * RelativeBowl as a fraction of Size.Y.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
	[AdornersProvider(typeof(MalteseCross))]
	public class MalteseCrossAdornersProvider : AdornersProvider<MalteseCross>
	{
		public override void GetAdorners(MalteseCross element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			this.AddAdornerPoint(adorners, element, this.GetDisplacementXControlPoint, this.SetDisplacementXControlPoint, "Location,Size,Rotation,DisplacementX");
			this.AddAdornerPoint(adorners, element, this.GetDisplacementYControlPoint, this.SetDisplacementYControlPoint, "Location,Size,Rotation,DisplacementY");
			this.AddAdornerPoint(adorners, element, this.GetBowlControlPoint, this.SetBowlControlPoint, "Location,Size,Rotation,Bowl");
		}

		public Vector2D GetDisplacementXControlPoint(MalteseCross element)
		{
			return element.ToExternalCoords(new Vector2D(element.AbsoluteDisplacementX, 0));
		}

		public void SetDisplacementXControlPoint(MalteseCross element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value);
			// Only the internal X is stored, unchanged; the Y of the drag is dropped.
			element.AbsoluteDisplacementX = internalPoint.X;
		}

		public Vector2D GetDisplacementYControlPoint(MalteseCross element)
		{
			return element.ToExternalCoords(new Vector2D(0, element.AbsoluteDisplacementY));
		}

		public void SetDisplacementYControlPoint(MalteseCross element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value);
			// Only the internal Y is stored, unchanged; the X of the drag is dropped.
			element.AbsoluteDisplacementY = internalPoint.Y;
		}

		public Vector2D GetBowlControlPoint(MalteseCross element)
		{
			// With Size.Y 80 and RelativeBowl 0.25, the handle sits at y = 20 on the centre line.
			return element.ToExternalCoords(new Vector2D(element.Size.X / 2, element.Size.Y * element.RelativeBowl));
		}

		public void SetBowlControlPoint(MalteseCross element, Vector2D value)
		{
			Vector2D internalPoint = element.ToInternalCoords(value);
			// Skips the update when the height is at most 1e-9, so a flat shape avoids a division
			// by zero and keeps its old bowl value.
			if (element.Size.Y > 1e-9)
				element.RelativeBowl = internalPoint.Y / element.Size.Y;
		}
	}
}
