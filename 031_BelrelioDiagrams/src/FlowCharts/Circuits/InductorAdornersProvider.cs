/*
 * Adds to the base adorners a draggable handle that sets an inductor's turn count. The getter maps
 * TurnCount to a point in the element's rotated, SizeStep-scaled frame, and the setter inverts
 * that mapping and clamps the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Diagrams.FlowCharts.Circuits;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.Circuits
{
	[AdornersProvider(typeof(Inductor))]
	public class InductorAdornersProvider : AdornersProvider<Inductor>
	{
		public override void GetAdorners(Inductor element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetTurnCountPoint, SetTurnCountPoint);
		}

		public Vector2D GetTurnCountPoint(Inductor element)
		{
			// For example, a TurnCount of 5 gives the local offset (10,-6), which is then scaled
			// by SizeStep and rotated by the element's Rotation.
			var delta = new Vector2D(element.TurnCount * 2.0, -6.0);

			return element.Position + (delta * element.SizeStep).Rotate(GeometryUtilities.ConvertToRadians(element.Rotation));
		}

		public void SetTurnCountPoint(Inductor element, Vector2D value)
		{
			// Undoes the rotation and SizeStep scaling so that delta is back in local units.
			var delta = (value - element.Position).Rotate(-GeometryUtilities.ConvertToRadians(element.Rotation)) / element.SizeStep;

			// Each turn spans 2 local units of x, and Abs makes a drag to either side count the
			// same. For example, x=13 gives 6.5, which floors to 6.
			var turnCount = (int)Math.Floor(Math.Abs(delta.X / 2));
			// The result is clamped to the range 2 to 30, so very short or very long drags still
			// give a valid count.
			element.TurnCount = Math.Min(30, Math.Max(2, turnCount));
		}
	}
}
