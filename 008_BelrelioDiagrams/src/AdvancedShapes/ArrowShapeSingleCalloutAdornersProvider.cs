/*
 * Gives an ArrowShapeSingleCallout three handles: rectangle size, arrow width and arrow cap. The
 * getters place each handle from relative proportions of Size. The setters write absolute values
 * back. The rectangle is measured from the right edge, and the cap is mirrored about the
 * horizontal midline.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeSingleCallout))]
    public class ArrowShapeSingleCalloutAdornersProvider : AdornersProvider<ArrowShapeSingleCallout>
    {
        public override void GetAdorners(ArrowShapeSingleCallout element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetRectangleControlPoint, SetRectangleControlPoint, "Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");
            this.AddAdornerPoint(adorners, element, GetWidthControlPoint, SetWidthControlPoint, "Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");
            this.AddAdornerPoint(adorners, element, GetCapControlPoint, SetCapControlPoint, "Location,Size,Rotation,RectangleSize,ArrowCap,ArrowWidth");
        }

        public Vector2D GetRectangleControlPoint(ArrowShapeSingleCallout element)
        {
            // The rectangle size is measured from the right edge, so the handle sits at width × (1
            // - RelativeRectangleSize) on the top edge.
            return element.ToExternalCoords(element.Size.MultiplyComponents(1 - element.RelativeRectangleSize, 0));
        }
        public void SetRectangleControlPoint(ArrowShapeSingleCallout element, Vector2D value)
        {
            // For example, a width of 200 with a drag to X 120 stores a rectangle size of 80.
            element.AbsoluteRectangleSize = element.Size.X - element.ToInternalCoords(value).X;
        }

        public Vector2D GetWidthControlPoint(ArrowShapeSingleCallout element)
        {
            // The width handle shares the rectangle handle's X, so the two stay vertically
            // aligned.
            return element.ToExternalCoords(element.Size.MultiplyComponents(1 - element.RelativeRectangleSize, element.RelativeArrowWidth));
        }
        public void SetWidthControlPoint(ArrowShapeSingleCallout element, Vector2D value)
        {
            // Arrow width is taken from the distance of the internal Y to the top edge.
            element.AbsoluteArrowWidth = Math.Abs(element.ToInternalCoords(value).Y);
        }

        public Vector2D GetCapControlPoint(ArrowShapeSingleCallout element)
        {
            // The cap's Y proportion is an offset from the vertical middle, hence the added 0.5.
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeArrowCap.X, 0.5 + element.RelativeArrowCap.Y));
        }
        public void SetCapControlPoint(ArrowShapeSingleCallout element, Vector2D value)
        {
            // Subtracting half the height and taking absolute values makes dragging above or below
            // the midline equivalent. For example, height 100 with a drag to (150,30) stores
            // (150,20).
            element.AbsoluteArrowCap = (element.ToInternalCoords(value) - new Vector2D(0, element.Size.Y / 2)).AbsComponents();
        }
    }
}
