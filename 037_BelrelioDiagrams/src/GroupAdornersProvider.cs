/*
 * Gives a Group the base adorners plus resize handles and a rotate handle, so the group itself can
 * be resized and rotated.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
	[AdornersProvider(typeof(Group))]
	public class GroupAdornersProvider : AdornersProvider<Group>
	{
		public override void GetAdorners(Group element, IList<Adorner> adorners)
		{
			base.GetAdorners(element, adorners);
			ResizeAdorner.CreateResizeAdorners(adorners, element, Container);
			adorners.Add(new RotateAdorner(Container, element));
		}
	}
}
