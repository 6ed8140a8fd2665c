/*
 * Supplies a wall's handles: delete, smart tag, move/clone, link, two endpoint handles and one
 * thickness handle, computed by GetThicknessControlPoint and inverted by SetThicknessControlPoint.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FloorPlans
{
	[AdornersProvider(typeof(FloorPlanWall))]
	public class FloorPlanWallAdornersProvider : AdornersProvider<FloorPlanWall>
	{
		public override void GetAdorners(FloorPlanWall element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			adorners.Add(new DeleteAdorner(Container, element, true, null));
			adorners.Add(new SmartTagAdorner(Container, element, true, null));
			adorners.Add(new MoveCloneAdorner(Container, element, true, null));
			adorners.Add(new LinkAdorner(Container, element));
			// Endpoint handles read and write StartPoint or EndPoint through lambdas, take the
			// opposite end as reference, and reject every FigurePort.
			adorners.Add(new ConnectPointAdorner(Container, element, element.StartPort, () => element.StartPoint, p => element.StartPoint = p, () => element.EndPoint, port => !(port is FigurePort)));
			adorners.Add(new ConnectPointAdorner(Container, element, element.EndPort, () => element.EndPoint, p => element.EndPoint = p, () => element.StartPoint, port => !(port is FigurePort)));
			this.AddAdornerPoint(adorners, element, GetThicknessControlPoint, SetThicknessControlPoint, "StartPoint,EndPoint,Thickness");
		}

		public Vector2D GetThicknessControlPoint(FloorPlanWall element)
		{
			var startPoint = element.StartPoint;
			var endPoint = element.EndPoint;
			var upVector = (endPoint - startPoint);
			upVector = upVector.Rotate(Math.PI / 2);
			// Example: start (0,0), end (100,0), thickness 20 puts the handle 10 units
			// perpendicular from (100,0).
			return endPoint + upVector.GetReScaleVector(element.Thickness / 2);
		}

		public void SetThicknessControlPoint(FloorPlanWall element, Vector2D value)
		{
			// Doubling the perpendicular distance inverts the getter: a handle dragged 15 units
			// from the axis sets thickness 30.
			element.Thickness = 2 * GeometryUtilities.GetDistanceToLine(value, element.StartPoint, element.EndPoint);
		}
	}
}
