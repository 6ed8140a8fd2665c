/*
 * Gives a free-hand element the base adorners plus resize handles and a rotation handle, all
 * created for the same element and container.
 */
using System.Collections.Generic;

namespace Belrelio.Diagrams
{
    using Drawing;

    [AdornersProvider(typeof(FreeHand))]
    public class FreeHandAdornersProvider : AdornersProvider<FreeHand>
    {
        public override void GetAdorners(FreeHand element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            ResizeAdorner.CreateResizeAdorners(adorners, element, this.Container);
            adorners.Add(new RotateAdorner(this.Container, element));
        }
    }
}
