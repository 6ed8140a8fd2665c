/*
 * Draws a gear as one polygon: Sides teeth on the ellipse inscribed in the box, with notches
 * between them on an inner ellipse scaled by InnerRadius. Each tooth tip and each notch bottom
 * contributes two points whose angular widths are NotchWidth and StepWidth fractions of the 360 /
 * Sides pitch, and every point is offset by Location.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrelio.Animations
{
    [StoredClass("Animations.Gear")]
    public class Gear : RectangleSmartShape
    {
        private double startAngle = 0.0;
        private int sides = 12;
        private double innerRadius = 0.8;
        private double notchWidth = 0.25;
        private double stepWidth = 0.25;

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
        [DefaultValue(12)]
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

        [StoredProperty]
        [DefaultValue(0.8)]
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

        [StoredProperty]
        [DefaultValue(0.25)]
        public double NotchWidth
        {
            get
            {
                return notchWidth;
            }
            set
            {
                SetGeometryProperty(ref notchWidth, value, "NotchWidth");
            }
        }

        [StoredProperty]
        [DefaultValue(0.25)]
        public double StepWidth
        {
            get
            {
                return stepWidth;
            }
            set
            {
                SetGeometryProperty(ref stepWidth, value, "StepWidth");
            }
        }

        public double GetVertexAngle(int index, bool isStart)
        {
            // Half the tip's angular width: with 12 sides and 0.25 this is 30 · 0.25 / 2 = 3.75
            // degrees.
            double notch = 360.0 / Sides * NotchWidth / 2;
            // The -90 shift puts tooth 0 at the middle of the box's top edge when StartAngle is 0;
            // isStart picks the later tip corner.
            return StartAngle - 90 + index * 360.0 / Sides + (isStart ? notch : -notch);
        }

        public Vector2D GetVertexPoint(int index, bool isStart)
        {
            double angle = GeometryUtilities.ConvertToRadians(GetVertexAngle(index, isStart));
            return Size / 2 + new Vector2D(Size.X * Math.Cos(angle), Size.Y * Math.Sin(angle)) / 2 + Location;
        }

        public double GetSubVertexAngle(int index, bool isStart)
        {
            double step = 360.0 / Sides * StepWidth / 2;
            // Notches are centred half a pitch after each tooth, so with the defaults notch 0
            // spans -78.75 to -71.25 degrees.
            return StartAngle - 90 + index * 360.0 / Sides + 180.0 / Sides + (isStart ? step : -step);
        }

        public Vector2D GetSubVertexPoint(int index, bool isStart)
        {
            double angle = GeometryUtilities.ConvertToRadians(GetSubVertexAngle(index, isStart));
            // InnerRadius scales the offset from the centre and is not clamped.
            return Size / 2 + new Vector2D(Size.X * Math.Cos(angle), Size.Y * Math.Sin(angle)) / 2 * InnerRadius + Location;
        }

        private List<Vector2D> GetPoints()
        {
            var points = new List<Vector2D>();
            // Four points per tooth in rising angle, tip corners then notch corners, so the list
            // holds 4 · Sides points and is empty when Sides is not positive.
            for (int i = 0; i < Sides; i++)
            {
                points.Add(GetVertexPoint(i, false));
                points.Add(GetVertexPoint(i, true));
                points.Add(GetSubVertexPoint(i, false));
                points.Add(GetSubVertexPoint(i, true));
            }
            return points;
        }

        protected override Belrelio.Drawing.DrawingGeometry CreateGeometryCore(Belrelio.Drawing.ElementUpdateArgs args)
        {
            return DrawingPathUtilities.ConvertPolygonToPath(GetPoints());
        }
    }
}
