/*
 * Gives an ArrowShapeMulti two handles. One resizes the central rays block symmetrically about the
 * element's centre. The other positions the arrow head relative to the rays' top-left corner, at
 * ((Size.X - Rays.X)/2, (Size.Y - Rays.Y)/2).
 */
using Belrelio.Drawing;
using System;
using System.Collections.Generic;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeMulti))]
    public class ArrowShapeMultiAdornersProvider : AdornersProvider<ArrowShapeMulti>
    {
        public override void GetAdorners(ArrowShapeMulti element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            this.AddAdornerPoint(adorners, element, GetHeadControlPoint, SetHeadControlPoint, "Location,Size,Rotation,RaysVector,HeadVector");
            this.AddAdornerPoint(adorners, element, GetRaysControlPoint, SetRaysControlPoint, "Location,Size,Rotation,RaysVector,HeadVector");
        }

        public Vector2D GetHeadControlPoint(ArrowShapeMulti element)
        {
            // The head handle's X is measured leftward from the rays' left edge, so a larger head
            // X moves the handle toward the origin.
            return element.ToExternalCoords(new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2 - element.AbsoluteHeadVector.X, element.AbsoluteHeadVector.Y));
        }
        public void SetHeadControlPoint(ArrowShapeMulti element, Vector2D value)
        {
            // The dragged point is clamped into the box between the origin and the rays' corner.
            // For example, Size (200,100) with rays (80,40) gives the box (0,0)-(60,30).
            var real = (new Rectangle2D(Vector2D.Empty, new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2, (element.Size.Y - element.AbsoluteRaysVector.Y) / 2))).Clamp(element.ToInternalCoords(value));
            // The head's X is how far the clamped point lies left of the rays' left edge. With the
            // box above, a clamped X of 50 gives a head X of 10.
            element.AbsoluteHeadVector = new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2, 0) - real;
        }

        public Vector2D GetRaysControlPoint(ArrowShapeMulti element)
        {
            return element.ToExternalCoords(new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2, (element.Size.Y - element.AbsoluteRaysVector.Y) / 2));
        }
        public void SetRaysControlPoint(ArrowShapeMulti element, Vector2D value)
        {
            var real = element.ToInternalCoords(value);
            // Doubling the absolute offset from the centre keeps the rays centred whichever
            // quadrant is dragged. For example, Size (200,100) dragged to (140,70) gives (80,40).
            element.AbsoluteRaysVector = new Vector2D(Math.Abs(real.X - element.Size.X / 2), Math.Abs(real.Y - element.Size.Y / 2)) * 2;
        }
    }
}
