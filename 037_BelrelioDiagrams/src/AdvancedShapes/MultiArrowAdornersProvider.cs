/*
 * Adds a head handle and a rays handle to a multi-arrow, on top of the base adorners. Both
 * positions are derived from the margin (Size − AbsoluteRaysVector) / 2 around the central rays
 * block. The setters turn a dragged point back into AbsoluteHeadVector or AbsoluteRaysVector.
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(MultiArrow))]
    public class MultiArrowAdornersProvider : AdornersProvider<MultiArrow>
    {
        public override void GetAdorners(MultiArrow element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element, this.GetHeadControlPoint, this.SetHeadControlPoint, "Location,Size,Rotation,RaysVector,HeadVector");
            this.AddAdornerPoint(adorners, element, this.GetRaysControlPoint, this.SetRaysControlPoint, "Location,Size,Rotation,RaysVector,HeadVector");
        }

        public Vector2D GetHeadControlPoint(MultiArrow element)
        {
            // With Size.X 100 and rays X 40, the margin is 30; a head X of 10 puts the handle at
            // internal x 20.
            return element.ToExternalCoords(new Vector2D(
                (element.Size.X - element.AbsoluteRaysVector.X) / 2 - element.AbsoluteHeadVector.X,
                element.AbsoluteHeadVector.Y));
        }

        public void SetHeadControlPoint(MultiArrow element, Vector2D value)
        {
            // Keeps the dragged point inside the rectangle from the origin to the margin corner,
            // so the head cannot be pushed into the rays block.
            var hvs = new Rectangle2D(Vector2D.Empty, new Vector2D(
                (element.Size.X - element.AbsoluteRaysVector.X) / 2,
                (element.Size.Y - element.AbsoluteRaysVector.Y) / 2)).Clamp(element.ToInternalCoords(value));

            // The head X becomes the margin minus the clamped x, which inverts the getter's x
            // formula: clamped x 20 with margin 30 gives head X 10.
            element.AbsoluteHeadVector = new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2, 0) - hvs;
        }

        public Vector2D GetRaysControlPoint(MultiArrow element)
        {
            return element.ToExternalCoords(new Vector2D(
                (element.Size.X - element.AbsoluteRaysVector.X) / 2,
                (element.Size.Y - element.AbsoluteRaysVector.Y) / 2));
        }

        public void SetRaysControlPoint(MultiArrow element, Vector2D value)
        {
            var v = element.ToInternalCoords(value);

            // Doubling the distance from the centre keeps the rays symmetric. With Size (100,
            // 100), a drag to (30, 40) gives (40, 20). The getter then maps that back to (30, 40).
            element.AbsoluteRaysVector = new Vector2D(Math.Abs(v.X - element.Size.X / 2), Math.Abs(v.Y - element.Size.Y / 2)) * 2;
        }
    }
}
