/*
 * Gives an ArrowShapeCallout three draggable handles: one for the rectangle size, one for the
 * arrow width and one for the arrow cap. Each handle pairs a getter with a setter. The getter
 * scales the element's relative proportions by Size and maps the result to external coordinates.
 * The setter maps a dragged point back to internal coordinates and divides by Size to store a new
 * proportion. All three handles are registered with the same comma-separated list of property
 * names.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeCallout))]
    public class ArrowShapeCalloutAdornersProvider : AdornersProvider<ArrowShapeCallout>
    {
        public override void GetAdorners(ArrowShapeCallout element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetRectangleControlPoint, SetRectangleControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");
            this.AddAdornerPoint(adorners, element, GetArrowWidthControlPoint, SetArrowWidthControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");
            this.AddAdornerPoint(adorners, element, GetArrowCapControlPoint, SetArrowCapControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");
        }

        public Vector2D GetRectangleControlPoint(ArrowShapeCallout element)
        {
            // A non-default CalloutKind puts the handle on the diagonal, so both axes use
            // RelativeRectangleSize. The default kind keeps it on the top edge. For example, Size
            // (200,100) with 0.4 gives (80,40) in the first case and (80,0) in the second.
            if (element.CalloutKind != default(ArrowShapeCalloutKind))
                return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize, element.RelativeRectangleSize));
            else
                return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize, 0));
        }
        public void SetRectangleControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            // A near-zero width would make the division below blow up, so the drag is ignored
            // instead.
            if (Math.Abs(element.Size.X) < 1e-9)
                return;
            // Only the X of the dragged point matters. An internal X of 60 on a width of 200
            // stores 0.3.
            element.RelativeRectangleSize = element.ToInternalCoords(value).X / element.Size.X;
        }

        public Vector2D GetArrowWidthControlPoint(ArrowShapeCallout element)
        {
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize, element.RelativeArrowWidth));
        }
        public void SetArrowWidthControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            if (Math.Abs(element.Size.Y) < 1e-9)
                return;
            // The width proportion is internal Y over height. For example, Y 25 on a height of 100
            // gives 0.25.
            element.RelativeArrowWidth = element.ToInternalCoords(value).Y / element.Size.Y;
        }

        public Vector2D GetArrowCapControlPoint(ArrowShapeCallout element)
        {
            // RelativeArrowCap is a vector, so each axis is scaled by the matching Size component.
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeArrowCap));
        }
        public void SetArrowCapControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            // The product is near zero if either dimension is, which guards both divisions in
            // DivideComponents.
            if (Math.Abs(element.Size.X * element.Size.Y) < 1e-9)
                return;
            element.RelativeArrowCap = element.ToInternalCoords(value).DivideComponents(element.Size);
        }
    }
}
