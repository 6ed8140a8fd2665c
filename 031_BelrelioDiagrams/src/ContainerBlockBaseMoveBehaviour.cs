/*
 * When a container block starts being moved, this collects every non-layer element on the same
 * page whose bounding box lies inside the block's bounding box. It reports them as related
 * elements so they can take part in the move. The list is rebuilt at each StartTransform and
 * replaced with an empty one at EndTransform, so GetRelatedElements returns an empty list outside
 * a transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Provides move behaviour for <see cref="ContainerBlockBase"/>.
    /// </summary>
    [MoveBehaviour(typeof(ContainerBlockBase))]
    public class ContainerBlockBaseMoveBehaviour : MoveBehaviour<ContainerBlockBase>
    {
        List<IDrawingElement> relatedElements = new List<IDrawingElement>();

        /// <inheritdoc/>
        public override void StartTransform()
        {
            base.StartTransform();
            // The list is reset before scanning so that matches from an earlier move are not kept;
            // if the element has no Page ancestor, the list stays empty.
            this.relatedElements = new List<IDrawingElement>();
            Page page = DrawingTreeUtilities.GetAncestor<Page>(Element);
            if (page != null)
            {
                Rectangle2D b = Element.GetBoundingBox();
                foreach (Element e in DrawingTreeUtilities.GetAllButLayers(page.Elements))
                {
                    Rectangle2D r = e.GetBoundingBox();
                    // Only full containment counts, so an element that crosses the block's edge is
                    // left out.
                    if (b.Contains(r))
                    {
                        this.relatedElements.Add(e);
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override void EndTransform()
        {
            base.EndTransform();
            this.relatedElements = new List<IDrawingElement>();
        }

        /// <inheritdoc/>
        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            return relatedElements;
        }
    }
}
