/*
 * Gives n-gon shapes two control points, one for the start angle and one for the side count, and
 * in flow documents an outside connect adorner. Each control point's getter and setter invert each
 * other, measuring from the box centre at Size/2.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;
namespace Belrelio.Diagrams
{
    [AdornersProvider(typeof(NGonBase))]
    public class NGonBaseAdornersProvider : AdornersProvider<NGonBase>
    {
        public override void GetAdorners(NGonBase element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element,
                GetRadiusControlPoint,
                SetRadiusControlPoint,
                "Location,Size,Rotation,StartAngle,Sides");
            this.AddAdornerPoint(adorners, element,
                GetSidesControlPoint,
                SetSidesControlPoint, "Location,Size,Rotation,StarAngle,Sides");
        }

        public override void GetConnectAdorners(NGonBase element,
            IList<Adorner> adorners)
        {
            var doc = element.GetDocument();
            // With no document, a non-flow document type or no figure port, the list is left as it
            // was given.
            if (doc != null && doc.DocumentType is FlowDocumentTypeBase && element.FigurePort != null)
                adorners.Add(new OutsideConnectAdorner(
                    Container, element, element.FigurePort));
        }


        public Vector2D GetRadiusControlPoint(NGonBase element)
        {
            const double HalfPi = Math.PI / 2d;
            // a is the start angle in radians, moved back a quarter turn and forward one side
            // step; with 4 sides the two cancel, so a equals the start angle.
            var a = GeometryUtilities.ConvertToRadians(element.StartAngle) - HalfPi + Math.PI * 2.0 / element.Sides;
            var diag = element.Size / 2d + new Vector2D(element.Size.X * Math.Cos(a), element.Size.Y * Math.Sin(a)) / 2.0;
            return element.ToExternalCoords(diag);
        }

        public void SetRadiusControlPoint(NGonBase element, Vector2D value)
        {
            const double HalfPi = Math.PI / 2d;
            var diag = element.ToInternalCoords(value) - element.Size / 2d;
            // Scaling Y by Size.X and X by Size.Y cancels the ellipse's aspect ratio, so atan2
            // recovers the getter's a.
            var a = Math.Atan2(
                    diag.Y * element.Size.X,
                    diag.X * element.Size.Y) + HalfPi - Math.PI * 2.0 / element.Sides;
            element.StartAngle = GeometryUtilities.ConvertToDegrees(a);
        }

        public Vector2D GetSidesControlPoint(NGonBase element)
        {
            // The point is offset along +Y by Sides/48 of 0.9 × Size.Y; 24 sides gives 0.45 ×
            // Size.Y, inside the box.
            var diag = element.Size / 2d + new Vector2D(0.0, element.Sides * element.Size.Y * 0.9 / 48.0);
            return element.ToExternalCoords(diag);
        }

        public void SetSidesControlPoint(NGonBase element, Vector2D value)
        {
            var diag = element.ToInternalCoords(value) - element.Size / 2d;
            // This inverts the getter, truncating and clamping to 3..24. With Size.Y = 100, an
            // offset of 20 gives 20 × 48 / 90 = 10.67, so 10 sides; a negative offset gives 3.
            element.Sides = Math.Min(24, Math.Max(3, (int) (diag.Y * 48.0 / (element.Size.Y * 0.9))));
        }
    }
}
