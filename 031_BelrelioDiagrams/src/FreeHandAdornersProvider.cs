/*
 * Builds the editing handles for a free-hand drawing. After the base adorners it adds resize
 * handles, then rotate, delete, smart-tag, move-clone, move and link adorners, each bound to the
 * same container and element.
 */
using System.Collections.Generic;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Represents the adorners provider for the free hand item.
    /// </summary>
    [AdornersProvider(typeof(FreeHand))]
    public class FreeHandAdornersProvider : AdornersProvider<FreeHand>
    {
        /// <inheritdoc/>
        public override void GetAdorners(FreeHand element, IList<Adorner> adorners)
        {
            // The base adorners come first, so everything added below follows them in the list in
            // this order.
            base.GetAdorners(element, adorners);
            ResizeAdorner.CreateResizeAdorners(adorners, element, Container, null);
            adorners.Add(new RotateAdorner(Container, element, null));
            adorners.Add(new DeleteAdorner(Container, element));
            adorners.Add(new SmartTagAdorner(Container, element));
            adorners.Add(new MoveCloneAdorner(Container, element));
            adorners.Add(new MoveAdorner(Container, element));
            adorners.Add(new LinkAdorner(Container, element));
        }
    }
}
