/*
 * Builds the editing adorner set for a composite block: resize handles, rotate, delete, smart tag,
 * move-clone, move and link adorners, and then connection adorners obtained through Top. A group
 * adorner is appended last, and only when ShowResizeAdorner is set.
 */
using System.Collections.Generic;

using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(CompositeBlock))]
    public class CompositeBlockAdornersProvider : AdornersProvider<CompositeBlock>
    {
        public override void GetAdorners(CompositeBlock element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            ResizeAdorner.CreateResizeAdorners(adorners, element, Container);
            adorners.Add(new RotateAdorner(Container, element));
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
            adorners.Add(new MoveCloneAdorner(Container, element));
            adorners.Add(new MoveAdorner(Container, element));
            adorners.Add(new LinkAdorner(Container, element));

            // Connection adorners come through Top, not through this class's own
            // GetConnectAdorners override, which adds nothing.
            Top.GetConnectAdorners(element, adorners);

            if (element.ShowResizeAdorner)
                adorners.Add(new CompositeBlockAdornerGroup(Container, element));

        }

        /// <summary>
        /// Empty, so calling this override on a composite block adds no adorners.
        /// </summary>
        public override void GetConnectAdorners(CompositeBlock element, IList<Adorner> adorners)
        {
        }
    }
}
