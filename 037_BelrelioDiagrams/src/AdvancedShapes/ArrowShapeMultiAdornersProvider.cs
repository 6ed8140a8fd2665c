/*
 * Adds a head handle and a rays handle to an ArrowShapeMulti, both worked out in the shape's
 * internal coordinates and converted with ToExternalCoords and ToInternalCoords. Both positions
 * depend on AbsoluteRaysVector, so changing the rays also moves the head handle.
 */
using System;
using System.Collections.Generic;
using Belrelio.Diagrams;
using Belrelio.Drawing;

namespace Belrelio.Diagrams.AdvancedShapes
{
    [AdornersProvider(typeof(ArrowShapeMulti))]
    public class ArrowShapeMultiAdornersProvider : AdornersProvider<ArrowShapeMulti>
    {
        public override void GetAdorners(ArrowShapeMulti element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);
            AddAdornerPoint(adorners, element, GetHeadControlPoint, SetHeadControlPoint, "Location,Size,Rotation,RaysVector,HeadVector"); //Head adorner
            AddAdornerPoint(adorners, element, GetRaysControlPoint, SetRaysControlPoint, "Location,Size,Rotation,RaysVector,HeadVector"); //Rays adorner
        }

        //Control adorner for head modification
        public Vector2D GetHeadControlPoint(ArrowShapeMulti element)
        {
            return element.ToExternalCoords(new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2 - element.AbsoluteHeadVector.X, element.AbsoluteHeadVector.Y));
        }

        //Modification of head control adorner. The point is clamped to fulfill containment rules
        public void SetHeadControlPoint(ArrowShapeMulti element, Vector2D value)
        {
            // Clamping to the box from the origin to the rays corner keeps the head handle in that
            // area; with Size (100,60) and rays (40,20) the box is (0,0)-(30,20), and a drag to
            // internal x = 10 gives a head X of 30 - 10 = 20.
            Vector2D p = new Rectangle2D(Vector2D.Empty, new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2, (element.Size.Y - element.AbsoluteRaysVector.Y) / 2))
                .Clamp(element.ToInternalCoords(value));
            element.AbsoluteHeadVector = new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2, 0) - p;
        }

        //Control adorner for ray width
        public Vector2D GetRaysControlPoint(ArrowShapeMulti element)
        {
            return element.ToExternalCoords(new Vector2D((element.Size.X - element.AbsoluteRaysVector.X) / 2, (element.Size.Y - element.AbsoluteRaysVector.Y) / 2));
        }

        //Modification of ray width control adorner
        public void SetRaysControlPoint(ArrowShapeMulti element, Vector2D value)
        {
            Vector2D p = element.ToInternalCoords(value);
            // The rays size is twice the handle's distance from the centre on each axis, so any
            // quadrant works; with Size (100,60) a drag to internal (30,20) gives rays (40,20),
            // and GetRaysControlPoint then returns (30,20) again.
            element.AbsoluteRaysVector = new Vector2D(Math.Abs(p.X - element.Size.X / 2), Math.Abs(p.Y - element.Size.Y / 2)) * 2;
        }
    }
}
