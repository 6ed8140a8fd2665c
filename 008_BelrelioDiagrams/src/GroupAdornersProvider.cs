/*
 * Builds the adorner list for a selected group: the base provider's adorners come first, then
 * resize handles, a rotate adorner, and delete, smart-tag, move-clone, move and link adorners,
 * appended to the caller's list in that order.
 */
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(Group))]
    public class GroupAdornersProvider : AdornersProvider<Group>
    {
        public override void GetAdorners(Group element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            ResizeAdorner.CreateResizeAdorners(
                adorners, element, Container, null);
            adorners.Add(new RotateAdorner(Container, element, null, 0.0));
            adorners.Add(new DeleteAdorner(Container, element, false, null));
            adorners.Add(new SmartTagAdorner(Container, element, false, null));
            adorners.Add(new MoveCloneAdorner(
                Container, element, false, null));
            adorners.Add(new MoveAdorner(Container, element, false, null));
            adorners.Add(new LinkAdorner(Container, element));
        }
    }
}
