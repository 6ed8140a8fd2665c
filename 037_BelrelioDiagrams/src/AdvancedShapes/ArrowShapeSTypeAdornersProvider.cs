/*
 * Adds two draggable control points to an S-type arrow shape: one sets the start displacement and
 * one sets the end displacement. Each getter places its point in the shape's internal coordinates
 * and maps it out with ToExternalCoords. Each setter maps the dragged position back with
 * ToInternalCoords and keeps only its X, so vertical drag has no effect.
 */
using Belrelio.Drawing;
using System.Collections;
using System.Collections.Generic;


namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeSType))]
    public class ArrowShapeSTypeAdornersProvider : AdornersProvider<ArrowShapeSType>
    {
        public override void GetAdorners(ArrowShapeSType element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetStartControlPoint, SetStartControlPoint, "Location,Size,Rotation,StartDisplacement");
            this.AddAdornerPoint(adorners, element, GetEndControlPoint, SetEndControlPoint, "Location,Size,Rotation,EndDisplacement");
        }

        public Vector2D GetStartControlPoint(ArrowShapeSType element)
        {
            // Left edge, 87.5% down, moved left by the displacement: for size (100,40) and
            // displacement 10 this gives internal (-10,35).
            return element.ToExternalCoords(element.Size.MultiplyComponents(0, 0.875) - new Vector2D(element.AbsoluteStartDisplacement, 0));
        }
        public void SetStartControlPoint(ArrowShapeSType element, Vector2D value)
        {
            // Negating X inverts the getter, so internal x -10 stores displacement 10.
            element.AbsoluteStartDisplacement = -element.ToInternalCoords(value).X;
        }
       
        public Vector2D GetEndControlPoint(ArrowShapeSType element)
        {
            // Right edge, 25% down, moved right by the displacement: for size (100,40) and
            // displacement 5 this gives internal (105,10).
            return element.ToExternalCoords(new Vector2D(element.Size.X, element.Size.Y * 0.25) + new Vector2D(element.AbsoluteEndDisplacement, 0));
        }
        public void SetEndControlPoint(ArrowShapeSType element, Vector2D value)
        {
            // Subtracting the width inverts the getter, so internal x 105 on width 100 stores 5.
            element.AbsoluteEndDisplacement = element.ToInternalCoords(value).X - element.Size.X;
        }
    }
}
