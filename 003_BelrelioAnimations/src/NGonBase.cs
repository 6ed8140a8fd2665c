/*
 * Places Sides vertices at equal angular steps on the ellipse inscribed in the box, starting at
 * StartAngle minus 90 degrees, offset by Location for derived polygon shapes.
 */
using System;
using System.ComponentModel;
using Belrelio.Serialization;

namespace Belrelio.Animations
{
    public abstract class NGonBase : RectangleSmartShape
    {
        private double startAngle = 0.0;
        private int sides = 5;

        [StoredProperty]
        [DefaultValue(0.0)]
        public double StartAngle
        {
            get
            {
                return startAngle;
            }
            set
            {
                SetGeometryProperty(ref startAngle, value, "StartAngle");
            }
        }

        [StoredProperty]
        [DefaultValue(5)]
        public int Sides
        {
            get
            {
                return sides;
            }
            set
            {
                SetGeometryProperty(ref sides, value, "Sides");
            }
        }

        public double GetVertexAngle(int index)
        {
            // With the defaults, vertex 0 is at -90 degrees, the top edge's middle, and each next
            // one 72 degrees on; vertex 1 sits at -18.
            return StartAngle - 90 + index * 360.0 / Sides;

        }

        public Vector2D GetVertexPoint(int index)
        {
            double angle = GeometryUtilities.ConvertToRadians(GetVertexAngle(index));
            return Size / 2 + new Vector2D(Size.X*Math.Cos(angle), Size.Y * Math.Sin(angle))/2 + Location;
        }
    }
}
