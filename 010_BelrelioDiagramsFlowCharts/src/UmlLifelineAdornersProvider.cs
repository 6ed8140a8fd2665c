/*
 * Supplies lifeline handles: the base adorners, one handle for each of the two control points, and
 * a handle for the text position. The handles get and set the control points in absolute
 * coordinates through AbsoluteContolPoint1 and AbsoluteContolPoint2.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Diagrams.FlowCharts;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
	[AdornersProvider(typeof(UmlLifeline))]
	public class UmlLifelineAdornersProvider : AdornersProvider<UmlLifeline>
	{
		public override void GetAdorners(UmlLifeline element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			// Both control-point adorners depend on the end points and their own control point, so they
			// are refreshed when either end or that control point changes.
			this.AddAdornerPoint(adorners, element, GetFirstControlPoint, SetFirstControlPoint, "StartPoint,EndPoint,RelativeControlPoint1");
			this.AddAdornerPoint(adorners, element, GetSecondControlPoint, SetSecondControlPoint, "StartPoint,EndPoint,RelativeControlPoint2");
			// Lets the label be dragged separately from the line and its control points.
			adorners.Add(new ConnectionTextPositionAdorner(Container, element));
		}

		public Vector2D GetFirstControlPoint(UmlLifeline element)
		{
			return element.AbsoluteContolPoint1;
		}

		/// <summary>
		/// The dragged position is written as the absolute first control point; the second point is
		/// left unchanged.
		/// </summary>
		public void SetFirstControlPoint(UmlLifeline element, Vector2D value)
		{
			element.AbsoluteContolPoint1 = value;
		}

		public Vector2D GetSecondControlPoint(UmlLifeline element)
		{
			return element.AbsoluteContolPoint2;
		}

		public void SetSecondControlPoint(UmlLifeline element, Vector2D value)
		{
			element.AbsoluteContolPoint2 = value;
		}
	}
}
