/*
 * Adds two ConnectPointAdorners to a text connection, one per port. Each gets a getter for its own
 * end, a setter that writes StartPoint or EndPoint, and a getter for the opposite end. Ends come
 * from the laid-out Points when the element implements ISupportConnectionLayout and has at least
 * one point, and otherwise from StartPoint or EndPoint. Highlighting adds a smart-tags adorner.
 */
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
	[AdornersProvider(typeof(TextConnectionBase))]
	public class TextConnectionBaseAdornersProvider : AdornersProvider<TextConnectionBase>
	{
		public override void GetAdorners(TextConnectionBase element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			adorners.Add(new ConnectPointAdorner(Container, element, element.StartPort, () => GetActualStartPoint(element), p => element.StartPoint = p, () => GetActualEndPoint(element)));
			adorners.Add(new ConnectPointAdorner(Container, element, element.EndPort, () => GetActualEndPoint(element), p => element.EndPoint = p, () => GetActualStartPoint(element)));
		}

		Vector2D GetActualStartPoint(TextConnectionBase element)
		{
			var supportsConnectionLayout = element as ISupportConnectionLayout;
			if (supportsConnectionLayout != null)
			{
				// A null or empty Points list falls back to the stored StartPoint.
				if ((supportsConnectionLayout.Points != null) && (supportsConnectionLayout.Points.Count > 0))
				{
					return supportsConnectionLayout.Points[0];
				}
			}

			return element.StartPoint;
		}

		Vector2D GetActualEndPoint(TextConnectionBase element)
		{
			var supportsConnectionLayout = element as ISupportConnectionLayout;
			if (supportsConnectionLayout != null)
			{
				// With a single layout point, start and end both resolve to that same point.
				if ((supportsConnectionLayout.Points != null) && (supportsConnectionLayout.Points.Count > 0))
				{
					return supportsConnectionLayout.Points[supportsConnectionLayout.Points.Count-1];
				}
			}

			return element.EndPoint;
		}

		public override void GetHighlightAdorners(TextConnectionBase element, IList<Drawing.Adorner> adorners)
		{
			base.GetHighlightAdorners(element, adorners);
			adorners.Add(new SmartTagsAdorner(Container, element));
		}
	}
}
