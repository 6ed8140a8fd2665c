/*
 * Moves a container block together with the elements lying inside it. At the start of a transform
 * it scans every non-layer element on the enclosing page and records those whose bounding box
 * falls within the block's box. GetRelatedElements returns that list to the move logic until
 * EndTransform empties it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    /// <summary>
    /// Translates <see cref="ContainerBlockBase"/> together with the elements it contains.
    /// </summary>
    [MoveBehaviour(typeof(ContainerBlockBase))]
    public class ContainerBlockBaseMoveBehaviour : MoveBehaviour<ContainerBlockBase>
    {
        List<IDrawingElement> relatedElements = new List<IDrawingElement>();
        
        public override void StartTransform()
        {
            base.StartTransform();
            // Rebuilt at each start, so elements found in an earlier drag are not carried into
            // this one.
            relatedElements = new List<IDrawingElement>();
            // With no enclosing page the list stays empty and the block moves alone.
            Page page = DrawingTreeUtilities.GetAncestor<Page>(this.Element);
            if (page != null)
            {
                Rectangle2D parentBox = this.Element.GetBoundingBox();
                foreach(Element element in DrawingTreeUtilities.GetAllButLayers(page.Elements))
                {
                    Rectangle2D childBox = element.GetBoundingBox();
                    // Containment is judged once, with the boxes as they are when the drag starts.
                    if (parentBox.Contains(childBox))
                        relatedElements.Add(element);
                }
            }
        }

        public override void EndTransform()
        {
            base.EndTransform();
            relatedElements = new List<IDrawingElement>();
        }

        public override IEnumerable<IDrawingElement> GetRelatedElements()
        {
            return relatedElements;
        }
    }
}
