/*
 * Lists the design-time handles of a composite block: resize, rotate, delete, smart tag,
 * move-clone, move and link handles, followed by the connect handles obtained from Top. The
 * handles on the boundaries between parts are added last, and only when ShowResizeAdorner is set.
 */
using System.Collections.Generic;

using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(CompositeBlock))]
    public class CompositeBlockAdornersProvider : AdornersProvider<CompositeBlock>
    {
        public override void GetAdorners(CompositeBlock element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            ResizeAdorner.CreateResizeAdorners(adorners, element, Container);
            adorners.Add(new RotateAdorner(Container, element, null, 0));
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
            adorners.Add(new MoveCloneAdorner(Container, element));
            adorners.Add(new MoveAdorner(Container, element));
            adorners.Add(new LinkAdorner(Container, element));
            Top.GetConnectAdorners(element, adorners);
            if (element.ShowResizeAdorner)
            {
                adorners.Add(new CompositeBlockAdornerGroup(Container, element));
            }
        }

        /// <summary>
        /// Left empty, so this provider adds no connect handles of its own.
        /// </summary>
        public override void GetConnectAdorners(CompositeBlock element, IList<Adorner> adorners)
        {
        }
    }
}
