/*
 * Adds four handles that edit the T-room's two cutouts, one at each bottom corner. Each cutout has
 * an X ratio and a Y ratio. Left X is measured from x = 0, right X from x = Size.X, and both Y
 * ratios from the bottom edge. Each getter maps the ratios to a local point, and each setter
 * inverts that mapping by dividing by the size. A zero width or height leaves the ratio unchanged
 * instead of dividing by zero.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FloorPlans
{
	[AdornersProvider(typeof(FloorPlanTRoom))]
	public class FloorPlanTRoomAdornersProvider : AdornersProvider<FloorPlanTRoom>
	{
		public override void GetAdorners(FloorPlanTRoom element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetXLeftControlPoint, SetXLeftControlPoint, "Location,Size,Rotation,DisplacementXLeft,DisplacementYLeft,DisplacementXRight,DisplacementYRight");
			this.AddAdornerPoint(adorners, element, GetYLeftControlPoint, SetYLeftControlPoint, "Location,Size,Rotation,DisplacementXLeft,DisplacementYLeft,DisplacementXRight,DisplacementYRight");
			this.AddAdornerPoint(adorners, element, GetXRightControlPoint, SetXRightControlPoint, "Location,Size,Rotation,DisplacementXLeft,DisplacementYLeft,DisplacementXRight,DisplacementYRight");
			this.AddAdornerPoint(adorners, element, GetYRightControlPoint, SetYRightControlPoint, "Location,Size,Rotation,DisplacementXLeft,DisplacementYLeft,DisplacementXRight,DisplacementYRight");
		}

		/// <summary>
		/// The handle sits at the left cutout's inner x edge, halfway up its height. For example,
		/// size (120,60) with ratios 0.25 and 0.5 gives local (30,45).
		/// </summary>
		public Vector2D GetXLeftControlPoint(FloorPlanTRoom element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacementXLeft, element.Size.Y * (1 - element.RelativeDisplacementYLeft / 2)));
		}

		/// <summary>
		/// This is the inverse of the getter: local x 30 on width 120 gives 0.25.
		/// </summary>
		public void SetXLeftControlPoint(FloorPlanTRoom element, Vector2D value)
		{
			if (element.Size.X > 0)
				element.RelativeDisplacementXLeft = element.ToInternalCoords(value).X / element.Size.X;
		}

		/// <summary>
		/// The handle sits on the left cutout's top edge, halfway across its width. The same
		/// example gives (15,30).
		/// </summary>
		public Vector2D GetYLeftControlPoint(FloorPlanTRoom element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X * element.RelativeDisplacementXLeft / 2, element.Size.Y * (1 - element.RelativeDisplacementYLeft)));
		}

		/// <summary>
		/// The height is measured up from the bottom, so local y 20 on height 60 gives 1 − 1/3 ≈
		/// 0.667.
		/// </summary>
		public void SetYLeftControlPoint(FloorPlanTRoom element, Vector2D value)
		{
			if (element.Size.Y > 0)
				element.RelativeDisplacementYLeft = 1 - element.ToInternalCoords(value).Y / element.Size.Y;
		}

		/// <summary>
		/// This mirrors the left X handle from the right edge. A ratio of 0.25 on width 120 puts it
		/// at local x 90.
		/// </summary>
		public Vector2D GetXRightControlPoint(FloorPlanTRoom element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementXRight), element.Size.Y * (1 - element.RelativeDisplacementYRight / 2)));
		}

		/// <summary>
		/// Local x 90 on width 120 gives 1 − 0.75 = 0.25.
		/// </summary>
		public void SetXRightControlPoint(FloorPlanTRoom element, Vector2D value)
		{
			if (element.Size.X > 0)
				element.RelativeDisplacementXRight = 1 - element.ToInternalCoords(value).X / element.Size.X;
		}

		/// <summary>
		/// The handle sits on the right cutout's top edge, halfway across its width, measured in
		/// from the right side.
		/// </summary>
		public Vector2D GetYRightControlPoint(FloorPlanTRoom element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementXRight / 2), element.Size.Y * (1 - element.RelativeDisplacementYRight)));
		}

		/// <summary>
		/// As on the left, the height ratio is taken from the bottom edge.
		/// </summary>
		public void SetYRightControlPoint(FloorPlanTRoom element, Vector2D value)
		{
			if (element.Size.Y > 0)
				element.RelativeDisplacementYRight = 1 - element.ToInternalCoords(value).Y / element.Size.Y;
		}
	}
}
