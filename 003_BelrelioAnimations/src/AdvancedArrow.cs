/*
 * Builds an arrow outline as a polygon along the segment from StartPoint to EndPoint, with a head
 * of its own kind at each end. Each head is laid out in a frame local to its end: x runs from that
 * end back toward the other end, and y runs sideways from the shaft edge, which lies Width from
 * the axis. CapControlPoint gives the head's length and barb overhang in that frame, and both ends
 * use the same value. ActualCapControlPoint and ActualWidthControlPoint convert between these
 * stored values and handle positions in drawing space. CreateGeometryCore joins the two heads'
 * point lists into one polygon.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrelio.Animations
{
    [StoredClass("Animations.AdvancedArrow")]
    public class AdvancedArrow : LineSmartShape
    {
        private AdvancedArrowCapKind startCapKind = AdvancedArrowCapKind.Plain;
        private AdvancedArrowCapKind endCapKind;
        /// <summary>
        /// This is the distance from the axis to each shaft edge, not the full thickness.
        /// TransformPoint offsets both edges by it, and the width handle sets it from a point's
        /// distance to the axis.
        /// </summary>
        private double width = 10;
        /// <summary>
        /// This is the cap shape in the cap's local frame. X is how far the head reaches back along
        /// the axis, and Y is how far the barbs stick out past the shaft edge.
        /// </summary>
        private Vector2D capControlPoint = new Vector2D(20, 20);

        [DefaultValue(AdvancedArrowCapKind.Plain)]
        [StoredProperty]
        public AdvancedArrowCapKind StartCapKind { get => startCapKind; set => this.SetGeometryProperty(ref startCapKind, value, nameof(StartCapKind)); }
        [DefaultValue(AdvancedArrowCapKind.Common)]
        [StoredProperty]
        public AdvancedArrowCapKind EndCapKind { get => endCapKind; set => this.SetGeometryProperty(ref endCapKind, value, nameof(EndCapKind)); }
        [DefaultValue(10d)]
        [StoredProperty]
        public double Width { get => width; set => this.SetGeometryProperty(ref width, value, nameof(Width)); }
        [StoredProperty]
        public Vector2D CapControlPoint { get => capControlPoint; set => this.SetGeometryProperty(ref capControlPoint, value, nameof(CapControlPoint)); }
        /// <summary>
        /// В локальной системе координат
        /// </summary>
        public Vector2D ClampCapControlPoint(Vector2D p)
        {
            // Folds any point into the positive quadrant, so a handle on either side of the axis
            // or past the tip gives the same cap; for example, (-30, 12) becomes (30, 12).
            return new Vector2D(Math.Abs(p.X), Math.Abs(p.Y));
        }

        public Vector2D ActualCapControlPoint
        {
            get
            {
                if ((this.StartPoint - EndPoint).Length < 1e-9)
                {
                    return this.StartPoint;
                }
                // The handle sits on the +perp side of the end cap: X along the axis toward
                // StartPoint, then Y plus Width sideways.
                return TransformPoint(ClampCapControlPoint(CapControlPoint), this.EndPoint, this.StartPoint, 1);
            }
            set
            {
                if (Math.Abs(this.Width) < 1e-9 || (this.StartPoint - EndPoint).Length < 1e-9)
                {
                    return;
                }

                var n = (this.StartPoint - EndPoint).GetNormalized();
                var perp = n.Rotate(Math.PI / 2);

                // The point is expressed in the end cap's frame, and its sideways part is then
                // measured from the shaft edge, with anything inside the shaft counted as zero.
                // With Width 10, a point 30 back and 25 to either side gives (30, 15). The getter
                // maps that back to 30 along the axis and 15 + 10 = 25 sideways.
                var proj1 = Vector2D.DotProduct(value - this.EndPoint, n);
                var proj2 = Vector2D.DotProduct(value - this.EndPoint, perp);

                proj2 = Math.Abs(proj2) < this.Width ? 0 : (Math.Abs(proj2) - this.Width);

                CapControlPoint = ClampCapControlPoint(new Vector2D(proj1, proj2));
            }
        }

        public Vector2D ActualWidthControlPoint
        {
            get
            {
                if ((this.StartPoint - EndPoint).Length < 1e-9)
                {
                    return this.StartPoint;
                }
                // This handle lies on the +perp shaft edge at the cap's length, so moving it only
                // changes Width.
                return TransformPoint(new Vector2D(ClampCapControlPoint(CapControlPoint).X, 0), this.EndPoint, this.StartPoint, 1);
            }
            set
            {
                if ((this.StartPoint - EndPoint).Length < 1e-9)
                {
                    return;
                }

                // Width becomes the point's distance from the line through both ends, and it is
                // never set below 1.
                Width = Math.Max(1,Math.Abs( GeometryUtilities.GetDistanceToLine(value, StartPoint, EndPoint)));
            }
        }

        /// <summary>
        /// Maps a cap-local point to drawing space. Here x runs from cap toward back and y runs
        /// sideways, and sign chooses which shaft edge (+Width or -Width) the y offset starts from;
        /// a sign of 0 keeps it on the axis. With Width 10 and sign 1, the point (20, 5) lands 20
        /// along the axis and 15 to the +perp side.
        /// </summary>
        private Vector2D TransformPoint(Vector2D p, Vector2D cap, Vector2D back, int sign)
        {
            var n = (back - cap).GetNormalized();
            var perp = n.Rotate(Math.PI / 2);
            return cap + n * p.X + perp * (p.Y + sign * Width);
        }

        private List<Vector2D> BuildCap(AdvancedArrowCapKind kind, Vector2D cap, Vector2D back)
        {
            // Each kind lists its points from the +perp edge, through the axis, to the -perp edge.
            // A negative x reaches past the cap end, away from the other end. Plain squares off
            // the shaft, Constriction pinches it to one axis point, and Jag and Expansion put
            // their edge points l/2 beyond the end.
            var localControlPoint = CapControlPoint;

            var l = localControlPoint.X;
            var w = localControlPoint.Y;

            List<Vector2D> result = new List<Vector2D>();
            switch (kind)
            {
                case AdvancedArrowCapKind.Common:
                    result.Add(TransformPoint(new Vector2D(l, 0), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(l, w), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    result.Add(TransformPoint(new Vector2D(l, -w), cap, back, -1));
                    result.Add(TransformPoint(new Vector2D(l, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Common2:
                    result.Add(TransformPoint(new Vector2D(l, 0), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(l+w/2, w/2), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(l, w), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    result.Add(TransformPoint(new Vector2D(l, -w), cap, back, -1));
                    result.Add(TransformPoint(new Vector2D(l + w / 2, -w / 2), cap, back, -1));
                    result.Add(TransformPoint(new Vector2D(l, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Plain:
                    result.Add(TransformPoint(new Vector2D(0, 0), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(0, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Dart:
                    result.Add(TransformPoint(new Vector2D(1 * l, 0), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(l * 0.5, w), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(-0.5 * l, w), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    result.Add(TransformPoint(new Vector2D(-0.5 * l, -w), cap, back, -1));
                    result.Add(TransformPoint(new Vector2D(l * 0.5, -w), cap, back, -1));
                    result.Add(TransformPoint(new Vector2D(1 * l, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Jag:
                    result.Add(TransformPoint(new Vector2D(-l / 2, 0), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    result.Add(TransformPoint(new Vector2D(-l / 2, 0), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Expansion:
                    result.Add(TransformPoint(new Vector2D(-l / 2, w), cap, back, 1));
                    result.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    result.Add(TransformPoint(new Vector2D(-l / 2, -w), cap, back, -1));
                    break;
                case AdvancedArrowCapKind.Constriction:
                    result.Add(TransformPoint(new Vector2D(0, 0), cap, back, 0));
                    break;
            }

            return result;
        }

        private IList<Vector2D> GetPoints()
        {
            var points = new List<Vector2D>();

            if ((this.StartPoint - EndPoint).Length > 1e-9)
            {
                // The end cap's frame runs the opposite way, so its +perp side is the start cap's
                // -perp side. Appending it after the start cap therefore continues around the
                // outline instead of crossing it.
                points.AddRange(BuildCap(this.StartCapKind, this.StartPoint, this.EndPoint));
                points.AddRange(BuildCap(this.EndCapKind, this.EndPoint, this.StartPoint));
            }
            else
            {
                points.Add(this.StartPoint);
            }


            return points;
        }

        protected override DrawingGeometry CreateGeometryCore(ElementUpdateArgs args)
        {
            return DrawingPathUtilities.ConvertPolygonToPath(GetPoints());
        }
    }
}
