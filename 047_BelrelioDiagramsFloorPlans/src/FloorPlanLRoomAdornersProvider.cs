/*
 * Adds two handles that edit the L-room's relative cutout ratios. Each getter maps the ratios into
 * element-local coordinates, and its setter divides the dragged point by the size to recover the
 * ratio.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.FloorPlans
{
	[AdornersProvider(typeof(FloorPlanLRoom))]
	public class FloorPlanLRoomAdornersProvider : AdornersProvider<FloorPlanLRoom>
	{
		public override void GetAdorners(FloorPlanLRoom element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetXControlPoint, SetXControlPoint, "Location,Size,Rotation,DisplacementX,DisplacementY");
			this.AddAdornerPoint(adorners, element, GetYControlPoint, SetYControlPoint, "Location,Size,Rotation,DisplacementX,DisplacementY");
		}

		/// <summary>
		/// The X handle sits at the cutout's inner x edge, halfway down its height. For example,
		/// size (100,80) with ratios 0.3 and 0.5 gives the local point (70,20).
		/// </summary>
		public Vector2D GetXControlPoint(FloorPlanLRoom element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementX), element.Size.Y * (element.RelativeDisplacementY / 2)));
		}

		/// <summary>
		/// The zero-size guard avoids a division by zero. Dragging to local x 60 on width 100 sets
		/// the ratio to 0.4.
		/// </summary>
		public void SetXControlPoint(FloorPlanLRoom element, Vector2D value)
		{
			if (element.Size.X > 0)
				element.RelativeDisplacementX = 1 - element.ToInternalCoords(value).X / element.Size.X;
		}

		/// <summary>
		/// The Y handle sits at the cutout's lower edge, halfway across its width. The same example
		/// gives (85,40).
		/// </summary>
		public Vector2D GetYControlPoint(FloorPlanLRoom element)
		{
			return element.ToExternalCoords(new Vector2D(element.Size.X * (1 - element.RelativeDisplacementX / 2), element.Size.Y * element.RelativeDisplacementY));
		}

		/// <summary>
		/// The ratio is measured from the top. Local y 40 on height 80 gives 0.5, and nothing
		/// changes when the height is zero.
		/// </summary>
		public void SetYControlPoint(FloorPlanLRoom element, Vector2D value)
		{
			if (element.Size.Y > 0)
				element.RelativeDisplacementY = element.ToInternalCoords(value).Y / element.Size.Y;
		}
	}
}
