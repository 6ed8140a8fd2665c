/*
 * Draws a star by alternating NGonBase's outer vertices with inner ones placed half a step later
 * on the ellipse scaled by InnerRadius, giving 2 · Sides points offset by Location.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Star")]
    public class Star : NGonBase
    {
        double innerRadius = 0.5;

        [StoredProperty]
        [DefaultValue(0.5)]
        public double InnerRadius
        {
            get
            {
                return innerRadius;
            }
            set
            {
                SetGeometryProperty(ref innerRadius, value, "InnerRadius");
            }
        }

        public double GetSubVertexAngle(int index)
        {
            // With 5 sides inner point 0 lands at -90 + 36 = -54 degrees, between outer vertices
            // at -90 and -18.
            return StartAngle - 90 + index * 360.0 / Sides + 180.0 / Sides;
        }

        public Vector2D GetSubVertexPoint(int index)
        {
            double angle = GeometryUtilities.ConvertToRadians(GetSubVertexAngle(index));
            // InnerRadius is not clamped here.
            return Size / 2 + new Vector2D(Size.X * Math.Cos(angle), Size.Y * Math.Sin(angle)) / 2 * InnerRadius + Location;
        }

        private List<Vector2D> GetPoints()
        {
            var pts = new List<Vector2D>();
            for (int i = 0; i < Sides; i++)
            {
                pts.Add(GetVertexPoint(i));
                pts.Add(GetSubVertexPoint(i));
            }
            return pts;
        }
        protected override Belrelio.Drawing.DrawingGeometry CreateGeometryCore(Belrelio.Drawing.ElementUpdateArgs args)
        {
            return DrawingPathUtilities.ConvertPolygonToPath(GetPoints());
        }
    }
}
