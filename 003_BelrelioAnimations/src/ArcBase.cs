/*
 * Turns StartAngle and EndAngle into the two end points of an arc on the ellipse inscribed in the
 * shape's box, plus a large-arc flag, and passes them to the abstract overload that derived shapes
 * implement. The points are relative to the box's top-left corner, so derived shapes add Location
 * themselves.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.ComponentModel;

namespace Belrelio.Animations
{
    public abstract class ArcBase : RectangleSmartShape
    {
        private double startAngle = 0.0;
        private double endAngle = 270.0;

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
        [DefaultValue(270.0)]
        public double EndAngle
        {
            get
            {
                return endAngle;
            }
            set
            {
                SetGeometryProperty(ref endAngle, value, "EndAngle");
            }
        }

        protected override Belrelio.Drawing.DrawingGeometry CreateGeometryCore(Belrelio.Drawing.ElementUpdateArgs args)
        {
            double sa = this.StartAngle;
            // Only one turn is added, so -30 becomes 330 while -400 stays negative.
            if (sa < 0) sa += 360.0;
            double ea = this.EndAngle;
            if (ea < 0) ea += 360.0;
            Vector2D sp = Size / 2 + new Vector2D(Math.Cos(GeometryUtilities.ConvertToRadians(sa)), Math.Sin(GeometryUtilities.ConvertToRadians(sa))).MultiplyComponents(Size / 2);
            Vector2D ep = Size / 2 + new Vector2D(Math.Cos(GeometryUtilities.ConvertToRadians(ea)), Math.Sin(GeometryUtilities.ConvertToRadians(ea))).MultiplyComponents(Size / 2);
            // Parsed as (|sa - ea| > 180) XOR (sa > ea): the sweep by rising angle covers ea - sa
            // degrees, or 360 - (sa - ea) when sa is larger. 0→270 gives true ^ false, a large
            // arc; 300→30 gives true ^ true, a 90-degree small arc.
            bool isLarger = Math.Abs(sa - ea) > 180 ^ sa > ea;
            return CreateGeometryCore(sa, ea, sp, ep, isLarger);
        }

        protected abstract Belrelio.Drawing.DrawingGeometry CreateGeometryCore(double startAngle, double endAngle, Vector2D startPoint, Vector2D endPoint, bool isLargerArc);
    }
}
