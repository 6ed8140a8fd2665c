/*
 * Builds the editing handles for a selected group. The base provider's adorners come first, then
 * resize handles, then rotate, delete, smart-tag, move-clone, move and link adorners, all bound to
 * the same element and container.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams;

[AdornersProvider(typeof(Group))]
public class GroupAdornersProvider : AdornersProvider<Group>
{
    public override void GetAdorners(Group element, IList<Adorner> adorners)
    {
        base.GetAdorners(element, adorners);

        ResizeAdorner.CreateResizeAdorners(adorners, element, Container);

        // Unlike the rectangle provider's two-argument form, the rotate adorner here is created
        // with extra null and 0 arguments.
        adorners.Add(new RotateAdorner(Container, element, null, 0));
        adorners.Add(new DeleteAdorner(Container, element, false));
        adorners.Add(new SmartTagAdorner(Container, element, false));
        adorners.Add(new MoveCloneAdorner(Container, element, false));
        adorners.Add(new MoveAdorner(Container, element, false));
        adorners.Add(new LinkAdorner(Container, element));
    }
}
