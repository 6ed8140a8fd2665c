/*
 * Adds three draggable control points to an arrow-shaped callout, each tied to a property stored
 * as a fraction of the shape's Size. Each getter scales Size by those fractions in the shape's
 * internal space and converts the result to external coordinates. Each setter does the reverse: it
 * converts the dragged point back to internal space and divides by Size. When the Size component
 * used as a divisor is near zero, the setter ignores the drag. All three points pass the same
 * comma-separated property list to AddAdornerPoint.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeCallout))]
    public class ArrowShapeCalloutAdornersProvider : AdornersProvider<ArrowShapeCallout>
    {
        public override void GetAdorners(ArrowShapeCallout element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, this.GetRectangleControlPoint, this.SetRectangleControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");
            this.AddAdornerPoint(adorners, element, this.GetArrowWidthControlPoint, this.SetArrowWidthControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");
            this.AddAdornerPoint(adorners, element, this.GetArrowCapControlPoint, this.SetArrowCapControlPoint, "Location,Size,Rotation,RectangleSize,ArrowWidth,ArrowCap");
        }

        public Vector2D GetRectangleControlPoint(ArrowShapeCallout element)
        {
            // Non-horizontal callouts put the point on the diagonal at (r·width, r·height);
            // horizontal ones put it on the top edge at (r·width, 0). For Size 200×100 and r =
            // 0.25, that gives (50, 25) or (50, 0).
            if (element.CalloutKind != ArrowShapeCalloutKind.Horizontal)
                return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize, element.RelativeRectangleSize));
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize, 0));
        }

        public void SetRectangleControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            var size = element.Size;
            // Widths below 1e-9 count as zero, so the drag is ignored rather than dividing by
            // zero.
            if (Math.Abs(size.X) < 1e-9)
                return;
            // Only the X of the drag is used, whatever the callout kind. An internal X of 60 on a
            // 200-wide shape gives 0.3.
            element.RelativeRectangleSize = element.ToInternalCoords(value).X / element.Size.X;
        }

        public Vector2D GetArrowWidthControlPoint(ArrowShapeCallout element)
        {
            // The X coordinate shares RelativeRectangleSize with the rectangle point, so this
            // handle only moves vertically along the rectangle's edge.
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeRectangleSize, element.RelativeArrowWidth));
        }

        public void SetArrowWidthControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            var size = element.Size;
            if (Math.Abs(size.Y) < 1e-9)
                return;
            // Only the Y of the drag is used. For example, Y 30 on a 100-high shape gives 0.3.
            element.RelativeArrowWidth = element.ToInternalCoords(value).Y / element.Size.Y;
        }

        public Vector2D GetArrowCapControlPoint(ArrowShapeCallout element)
        {
            return element.ToExternalCoords(element.Size.MultiplyComponents(element.RelativeArrowCap));
        }

        public void SetArrowCapControlPoint(ArrowShapeCallout element, Vector2D value)
        {
            var size = element.Size;
            // The product check rejects a shape whose width or height is near zero. Because it
            // tests the product, two small but nonzero sides such as 1e-5 × 1e-5 also count as
            // zero.
            if (Math.Abs(size.X * element.Size.Y) < 1e-9)
                return;
            // Divides component by component. An internal point (150, 40) on a 200×100 shape gives
            // (0.75, 0.4).
            element.RelativeArrowCap = element.ToInternalCoords(value).DivideComponents(element.Size);
        }
    }
}
