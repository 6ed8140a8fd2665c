/*
 * Gives an AdvancedArrow two extra drag handles on top of the base adorners: one for the cap
 * control point and one for the width control point. Each handle's getter and setter read and
 * write the arrow's Actual… property directly. Both handles are passed the same comma-separated
 * list of property names.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[AdornersProvider(typeof(AdvancedArrow))]
	public class AdvancedArrowAdornersProvider : AdornersProvider<AdvancedArrow>
	{
		public override void GetAdorners(AdvancedArrow element, IList<Adorner> adorners)
		{
			// The base adorners are added to the list first, so these two handles come after them.
			base.GetAdorners(element, adorners);
			this.AddAdornerPoint(adorners, element, GetCapControlPoint, SetCapControlPoint, "StartPoint,EndPoint,StartCapKind,EndCapKind,Width,CapControlPoint");
			this.AddAdornerPoint(adorners, element, GetWidthControlPoint, SetWidthControlPoint, "StartPoint,EndPoint,StartCapKind,EndCapKind,Width,CapControlPoint");
		}

		public Vector2D GetCapControlPoint(AdvancedArrow element)
		{
			return element.ActualCapControlPoint;
		}

		public void SetCapControlPoint(AdvancedArrow element, Vector2D value)
		{
			element.ActualCapControlPoint = value;
		}

		public Vector2D GetWidthControlPoint(AdvancedArrow element)
		{
			return element.ActualWidthControlPoint;
		}

		public void SetWidthControlPoint(AdvancedArrow element, Vector2D value)
		{
			element.ActualWidthControlPoint = value;
		}
	}
}
