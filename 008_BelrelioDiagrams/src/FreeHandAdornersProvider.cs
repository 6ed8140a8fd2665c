/*
 * Supplies the on-canvas handles for a freehand drawing. After the base adorners, it adds resize
 * handles and then rotate, delete, smart-tag, move-clone, move and link adorners, in that order.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
	[AdornersProvider(typeof(FreeHand))]
	public class FreeHandAdornersProvider : AdornersProvider<FreeHand>
	{
		public override void GetAdorners(FreeHand element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);

			ResizeAdorner.CreateResizeAdorners(adorners, element, Container);
			adorners.Add(new RotateAdorner(Container, element));
			adorners.Add(new DeleteAdorner(Container, element));
			adorners.Add(new SmartTagAdorner(Container, element));
			adorners.Add(new MoveCloneAdorner(Container, element));
			adorners.Add(new MoveAdorner(Container, element));
			adorners.Add(new LinkAdorner(Container, element));
		}
	}
}
