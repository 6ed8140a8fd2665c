/*
 * Makes a dragged swimlane carry along the page elements that lie inside it. StartTransform
 * collects every element from GetAllButLayers whose bounding box lies within the swimlane's box.
 * GetRelatedElements returns that list, and EndTransform empties it.
 */
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
    [MoveBehaviour(typeof(Belrelio.Diagrams.FlowCharts.Swimlane))]
    public class SwimlaneMoveBehaviour : MoveBehaviour<Belrelio.Diagrams.FlowCharts.Swimlane>
    {
        /// <summary>
        /// The list starts empty, so GetRelatedElements returns no elements when no drag is in
        /// progress.
        /// </summary>
        private List<IDrawingElement> relatedElements = new List<IDrawingElement>();
        public override void StartTransform()
        {
            base.StartTransform();
            relatedElements = new List<IDrawingElement>();
            var page = DrawingTreeUtilities.GetAncestor<Page>(Element);
            if (page != null)
            {
                // The box is read once, at the start, so elements that only fit inside after the
                // drag begins are not carried.
                Rectangle2D swimlaneBbox = Element.GetBoundingBox();
                foreach (Belrelio.Diagrams.Element el in ((CompositeElement<Belrelio.Diagrams.Element>)page).Elements.GetAllButLayers())
                {
                    Rectangle2D bbox = el.GetBoundingBox();
                    if (swimlaneBbox.Contains(bbox))
                        relatedElements.Add(el);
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
