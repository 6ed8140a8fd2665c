/*
 * Adds three draggable points to a Maltese cross, on top of the base adorners. Each getter builds
 * a point in the shape's internal coordinates and converts it outward. Each setter converts the
 * dragged position inward and keeps only the one coordinate that point controls.
 */
using Belrelio.Drawing;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(MalteseCross))]
    public class MalteseCrossAdornersProvider : AdornersProvider<MalteseCross>
    {
        public override void GetAdorners(MalteseCross element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, GetDisplacementXControlPoint, SetDisplacementXControlPoint, "Location,Size,Rotation,DisplacementX");
            this.AddAdornerPoint(adorners, element, GetDisplacementYControlPoint, SetDisplacementYControlPoint, "Location,Size,Rotation,DisplacementY");
            this.AddAdornerPoint(adorners, element, GetBowlControlPoint, SetBowlControlPoint, "Location,Size,Rotation,Bowl");
        }

        public Vector2D GetDisplacementXControlPoint(MalteseCross element)
        {
            // The handle sits on the internal x axis at AbsoluteDisplacementX, so its y is always
            // 0 before conversion.
            return element.ToExternalCoords(new Vector2D(element.AbsoluteDisplacementX, 0));
        }

        public void SetDisplacementXControlPoint(MalteseCross element, Vector2D value)
        {
            var v = element.ToInternalCoords(value);
            // Only the X component is stored, so a vertical drag of this handle leaves the
            // displacement unchanged.
            element.AbsoluteDisplacementX = v.X;
        }

        public Vector2D GetDisplacementYControlPoint(MalteseCross element)
        {
            return element.ToExternalCoords(new Vector2D(0, element.AbsoluteDisplacementY));
        }

        public void SetDisplacementYControlPoint(MalteseCross element, Vector2D value)
        {
            var v = element.ToInternalCoords(value);
            element.AbsoluteDisplacementY = v.Y;
        }

        public Vector2D GetBowlControlPoint(MalteseCross element)
        {
            // The bowl handle sits at the horizontal centre, at RelativeBowl times the height:
            // with Size (80, 100) and RelativeBowl 0.25 it is at internal (40, 25).
            return element.ToExternalCoords(new Vector2D(element.Size.X / 2, element.Size.Y * element.RelativeBowl));
        }

        public void SetBowlControlPoint(MalteseCross element, Vector2D value)
        {
            var v = element.ToInternalCoords(value);
            // Guards the division below; on a shape of near-zero height the drag is ignored and
            // RelativeBowl keeps its value.
            if (element.Size.Y > 1e-9)
            {
                element.RelativeBowl = v.Y / element.Size.Y;
            }
        }
    }
}
