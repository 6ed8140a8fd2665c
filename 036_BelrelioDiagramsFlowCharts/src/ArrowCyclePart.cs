/*
 * Draws one segment of a circular arrow cycle: a band between Radius minus and plus Radius *
 * RadiusDisplacement around Center, running from a tail at Angle - DeltaAngle to an arrowhead at
 * Angle + DeltaAngle, with text on the middle radius. Cap and back outlines are point lists in a
 * local frame, with X across the band from -1 (inner edge) to 1 (outer edge) and Y along it from 0
 * at the base to 1 at the end angle. CapTransform and BackTransform map these points onto the
 * circle, and the inverse transforms map world points back. For every kind but Common2, the tail
 * is cut to match the previous sibling's arrowhead using bisection searches. Sizes are read from
 * the parent ArrowCycle on each access, so Parent must be an ArrowCycle before any geometry is
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio.Serialization;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts
{    
    [StoredClass("FlowCharts.ArrowCyclePart")]
    public class ArrowCyclePart : CyclePartBase
    {
        /// <summary>
        /// Key for HorizontalText, defaulting to false, so text follows the chord of the arc unless
        /// it is switched on.
        /// </summary>
        public static readonly AutomatedPropertyKey HorizontalTextPropertyKey = new AutomatedPropertyKey(false);

        /// <summary>
        /// Null when the parent is not an ArrowCycle, and every forwarded property below then
        /// throws.
        /// </summary>
        public new ArrowCycle Parent
        {
            get { return base.Parent as ArrowCycle; }
        }

        [AutomatedProperty(IsNotNull = true)]
        [UpdatesVisuals]
        public bool HorizontalText
        {
            get { return (bool)GetValue(HorizontalTextPropertyKey); }
            set { SetValue(HorizontalTextPropertyKey, value); }
        }

        public double RadiusDisplacement
        {
            get { return Parent.RadiusDisplacement; }
        }

        public double AbsoluteClearance
        {
            get { return Parent.AbsoluteClearance; }
        }

        public double RelativeClearance
        {
            get { return Parent.RelativeClearance; }
        }

        public double CapDisplacement
        {
            // Forwards the parent's RelativeCapDisplacement: the cap's angular length as a
            // fraction of DeltaAngle.
            get { return Parent.RelativeCapDisplacement; }
        }

        public ArrowCycleKind Kind
        {
            get { return Parent.Kind; }
        }

        public double DeltaAngle
        {
            get
            {
                // Half of this part's share of the full turn, minus RelativeClearance of that
                // share on each side. Example: Count 4 and RelativeClearance 0.1 give 2π/4/2 * 0.8
                // ≈ 0.628 rad, so the part spans about 72 degrees centred on Angle.
                return 2 * Math.PI / Count / 2 * (1 - 2 * RelativeClearance);
            }
        }

        public Vector2D CapDisplacementPoint
        {
            get
            {
                var cap = GetCap();
                // The middle cap entry is the tip, so index Length/2 - 1 is the tip's neighbour
                // with negative X, on the inner side in every cap table.
                return CapTransform(cap[cap.Length / 2 - 1]);
            }
        }
        public Vector2D CapCenterPoint
        {
            get
            {
                var cap = GetCap();
                // The tip itself, in the position CapFix gave it.
                return CapTransform(cap[cap.Length / 2]);
            }
        }

        public override Rectangle2D Bounds
        {
            get
            {
                var cap = GetCap();
                var back = GetBack();

                // Starts from every transformed outline point. Then it adds axis-extreme points of
                // the outer circle that the arc from the tail angle a to the cap base b passes,
                // because the arc can bulge beyond all of its outline points.
                var bounds = cap.Select(CapTransform).ToList();
                bounds.AddRange(back.Select(BackTransform));

                double angle = Angle;
                double delta = DeltaAngle;
                double r = Radius + Radius * RadiusDisplacement;
                double a = angle - delta;
                double b = angle + delta - CapDisplacement * delta;

                AddBounsBorderPoint(bounds, a, b, r);
                // A single part spans nearly the full turn and can pass several axis directions,
                // which one sign test on the two end angles misses in pairs; checking three equal
                // sub-arcs catches them.
                if (Count == 1)
                {
                    var c3 = (b - a) / 3;
                    for (int i = 0; i < 3; i++)
                    {
                        AddBounsBorderPoint(bounds, a + i * c3, a + i * c3 + c3, r);
                    }
                }

                return Rectangle2D.BuildByPoints(bounds.ToArray());
            }
        }

        public override Rectangle2D TextBounds
        {
            get
            {
                var angle = Angle;
                var radius = Radius;
                // A square of side Radius centred on the point at Angle on the middle radius;
                // Radius 80 gives an 80 by 80 box.
                var size = radius * 0.5;
                var location = Center + new Vector2D(radius * Math.Cos(angle), radius * Math.Sin(angle)) - new Vector2D(size, size);
                return new Rectangle2D(location, new Vector2D(size * 2, size * 2));
            }
        }

        public override double TextRotation
        {
            get
            {
                if (HorizontalText)
                {
                    return 0;
                }

                var angle = Angle;
                var delta = DeltaAngle;

                double rad;

                // Of the two directions along the chord between the part's end angles, the one
                // with non-negative X is used. This keeps the rotation within -90 to 90 degrees,
                // so the text is never upside down.
                var v1 = new Vector2D(Math.Cos(angle + delta), Math.Sin(angle + delta));    // v1 - right point
                var v2 = new Vector2D(Math.Cos(angle - delta), Math.Sin(angle - delta));    // v2 is a left point

                if (!(v1.X < v2.X))
                {
                    var vr = v1 - v2;
                    rad = vr.Angle;
                }
                else
                {
                    var vr = v2 - v1;
                    rad = vr.Angle;
                }

                return GeometryUtilities.ConvertToDegrees(rad);
            }
        }

        protected override void DrawContent(IDrawingContext context)
        {
            // The arrow is drawn first, then the text at Angle on the middle radius, so the text
            // is painted over the band.
            DrawArrow(context, GetCap(), GetBack());

            var angle = Angle;
            var radius = Radius;
            var position = Center + new Vector2D(radius * Math.Cos(angle), radius * Math.Sin(angle));
            DrawingExtensions.DrawCentralText(context, Text, TextRotation, position, this.GetFont(), TextFill, TextBackground);
        }

        private void DrawArrow(IDrawingContext context, Vector2D[] cap, Vector2D[] back)
        {
            var r = Radius;
            var c = Center;

            // rad1 and rad2 are the inner and outer edge radii, matching local X of -1 and 1.
            var rad = r * RadiusDisplacement;
            var rad1 = r - rad;
            var rad2 = r + rad;

            // building cap shape
            var pcs = new Vector2D[cap.Length];
            for (int i = 0; i < cap.Length; i++)
            {
                pcs[i] = CapTransform(cap[i]);
            }

            var bs = new Vector2D[back.Length];
            for (int i = 0; i < back.Length; i++)
            {
                bs[i] = BackTransform(back[i]);
            }
            
            // building drawing geometry
            var path = new DrawingPathGeometry(bs[0], true, true);

            // Outline order: from the tail's inner point along the inner circle to the cap's first
            // point, then through the cap points, then back along the outer circle from the cap's
            // last point to the tail's last point, then through the tail's interior points in
            // reverse.
            AddArc(path, new Vector2D(rad1, rad1), bs[0], c, pcs[0], DrawingSweepDirection.Clockwise, pcs[0]);
            for (int i = 1; i < pcs.Length; i++)
            {
                path.AddLine(pcs[i]);
            }

            AddArc(path, new Vector2D(rad2, rad2), bs.Last(), c, pcs.Last(), DrawingSweepDirection.Counterclockwise, bs.Last());

            // Stops above index 0 because the path began at bs[0]; a two-point back adds nothing
            // here.
            for (int i = bs.Length - 2; i > 0; i--)
            {
                path.AddLine(bs[i]);
            }

            this.DrawGeometry(context, path);
        }
        
        private void AddArc(DrawingPathGeometry path, Vector2D size, Vector2D a, Vector2D b, Vector2D c, DrawingSweepDirection direction, Vector2D end)
        {
            // Takes the angle at b between a and c in degrees. When a, b, c turn the positive way
            // it passes the 360-degree complement instead, and hands that same flag to the path's
            // arc call.
            double angle = GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(a, b, c));
            bool orientation = GeometryUtilities.GetAngleOrientation(a, b, c) > 0;
            if (orientation)
            {
                angle = 360 - angle;
            }
            path.AddArc(size, angle, orientation, direction, end);
        }

        public Vector2D[] GetCap()
        {
            // Common and Common2 share the winged cap; any unlisted kind falls back to the plain
            // triangle.
            switch (Kind)
            {
                case ArrowCycleKind.Common: return GetCommonCap();
                case ArrowCycleKind.Common2: return GetCommonCap();
                case ArrowCycleKind.Plain: return GetPlainCap();
                case ArrowCycleKind.Complex: return GetComplexCap();
                default: return GetPlainCap();
            }
        }

        public Vector2D[] GetBack()
        {
            // Only Common2 uses the fixed slanted tail; every other kind shapes its tail from the
            // previous part's cap.
            switch (Kind)
            {
                case ArrowCycleKind.Common2: return GetSegmBack();
                default: return GetCoolBack();
            }
        }

        private Vector2D[] GetPlainCap()
        {
            // Triangle with inner and outer base corners at Y 0 and the tip at Y 1, slightly
            // toward the outer edge before CapFix moves it.
            return CapFix(new[]
            {
                new Vector2D(-1, 0),
                new Vector2D(1 / 4.0, 1),
                new Vector2D(1, 0)
            });
        }

        private Vector2D[] GetCommonCap()
        {
            // The wings reach past the band to X -1.6 and 1.7, and CapFix uses these wing points,
            // not the band corners, as the tip's neighbours.
            return CapFix(new[]
            {
                new Vector2D(-1, 0),
                new Vector2D(-1.6, 0),
                new Vector2D(1 / 4.0, 1),
                new Vector2D(1.7, 0),
                new Vector2D(1, 0)
            });
        }

        private Vector2D[] GetComplexCap()
        {
            return CapFix(new[]
            {
                new Vector2D(-1, 0),
                new Vector2D(-0.5, 0),
                new Vector2D(-0.5, 0.3),
                new Vector2D(-0.8, 0.3),
                new Vector2D(0, 1.0),
                new Vector2D(0.8, 0.3),
                new Vector2D(0.5, 0.3),
                new Vector2D(0.5, 0),
                new Vector2D(1, 0)
            });
        }

        private Vector2D[] GetSegmBack()
        {
            // Fixed tail in back coordinates: inner end at Y 1.1 and outer end at 0.9, giving a
            // straight slanted cut. It is also the fallback when CalcBack's searches fail.
            return new[]
            {
                new Vector2D(-1, 1.1),
                new Vector2D(1, 0.9)
            };
        }

        private Vector2D[] GetCoolBack()
        {
            // Throws if this part is not among the parent's elements, or if the preceding element
            // is not an ArrowCyclePart.
            var index = Parent.Elements.IndexOf(this);
            if (index == -1)
            {
                throw new Exception("Wrong child");
            }
            var count = Count;
            // Previous sibling with wrap-around: index 0 with Count 4 gives 3. With one part it is
            // this part itself, and that is fine here because GetCap never calls GetBack.
            index = (index + count - 1) % count;

            var cycle = Parent.Elements[index] as ArrowCyclePart;
            
            if (cycle == null)
            {
                throw new Exception("Wrong child");
            }

            var cap = cycle.GetCap();
            var cd = cap.Length / 2;

            var pl = cycle.CapTransform(cap[cd - 1]);
            var pc = cycle.CapTransform(cap[cd]);
            var pr = cycle.CapTransform(cap[cd+1]);
            
            return CalcBack(pl, pc, pr);
        }

        private Vector2D[] CalcBack(Vector2D l, Vector2D c, Vector2D r)
        {
            var cc = this.Center;
            var radius = Radius;
            var disp = radius * RadiusDisplacement;
            var rad1 = radius - disp;
            var rad2 = radius + disp;
            
            // d points from the middle of the neighbour's base toward its tip. The search runs
            // from the tip up to AbsoluteClearance * 3 further in that direction, looking for
            // where back-local Y reaches 1, which is the tail edge at Angle - DeltaAngle.
            var d = c - (l + r) / 2;
            var dx = d.GetReScaleVector(AbsoluteClearance * 3);
            var start = Binary(c, c + dx, p => BackInverseTransform(p).Y - 1, false);

            var tstart = BackInverseTransform(start);
            // Binary returns an end point unchanged when the sign never flips, so a Y more than
            // 0.1 away from 1 means no crossing was found and the fixed tail is used.
            if (Math.Abs(tstart.Y - 1) > 0.1)
            {
                return GetSegmBack();
            }            

            // Shifting the neighbour's wing lines by d makes them run parallel to its arrowhead
            // through start. Each line is then searched for where it meets the inner or outer edge
            // circle, and the interval may grow back past the wing point.
            d = start - c;

            var apl = Binary(l + d, c + d, p => (p - cc).Length - rad1, true);
            var apr = Binary(r + d, c + d, p => (p - cc).Length - rad2, true);

            var lc = start - cc;
            // A notch at or beyond the outer edge radius cannot lie inside the band, so the fixed
            // tail is used instead.
            if (lc.Length >= rad2)
            {
                return GetSegmBack();
            }

            // Points are ordered inner, notch, outer, so DrawArrow starts its inner arc at the
            // first point and adds the notch as the only interior line.
            return new[] { 
                BackInverseTransform(apl),
                BackInverseTransform(start),
                BackInverseTransform(apr)
            };
        }

        /// <summary>
        /// Maps local X to radius Radius + X * Radius * RadiusDisplacement, and Y linearly from
        /// angleTo (Y 0) to Angle + DeltaAngle (Y 1). Example: Angle 0, DeltaAngle 0.6 and
        /// CapDisplacement 0.5 give angleTo 0.3, so the plain tip (0.25, 1) lands at angle 0.6.
        /// </summary>
        private Vector2D CapTransform(Vector2D cap)
        {
            var delta = DeltaAngle;
            var angle = Angle;
            var radius = Radius;
            var rad = radius * RadiusDisplacement;
            
            var angleFrom = angle + delta;
            var angleTo = angleFrom - CapDisplacement * delta;

            var currentAngle = angleTo + (angleFrom - angleTo) * cap.Y;
            var currentRadius = radius + rad * cap.X;

            return GetPoint(currentAngle, currentRadius);
        }

        /// <summary>
        /// Same mapping at the tail end: Y 1 is Angle - DeltaAngle and Y 0 lies CapDisplacement *
        /// DeltaAngle further back, so a back point with Y above 1 reaches into the part's own
        /// span.
        /// </summary>
        private Vector2D BackTransform(Vector2D back)
        {
            var delta = DeltaAngle;
            var angle = Angle;
            var radius = Radius;
            var rad = radius * RadiusDisplacement;
            
            var angleFrom = angle - delta;
            var angleTo = angleFrom - CapDisplacement * delta;

            var currentAngle = angleTo + (angleFrom - angleTo) * back.Y;
            var currentRadius = radius + rad * back.X;

            return GetPoint(currentAngle, currentRadius);
        }

        /// <summary>
        /// Undoes CapTransform. The point's polar angle is shifted by a full turn in either
        /// direction when that brings it nearer angleTo, so wrap-around does not distort Y; with
        /// angleTo 0.3, a point at angle -6.0 reads as about 0.283. Y divides by CapDisplacement *
        /// DeltaAngle and X by Radius * RadiusDisplacement.
        /// </summary>
        private Vector2D CapInverseTransform(Vector2D tcap)
        {
            var delta = DeltaAngle;
            var angle = Angle;
            var radius = Radius;
            var rad = radius * RadiusDisplacement;

            var angleFrom = angle + delta;
            var angleTo = angleFrom - CapDisplacement * delta;

            var d = tcap - Center;
            var currentAngle = d.Angle;
            var currentRadius = d.Length;

            // setting available angle
            const double angleDelta = 2 * Math.PI;
            var available1Angle = currentAngle - angleDelta;
            var available2Angle = currentAngle + angleDelta;

            if (Math.Abs(currentAngle - angleTo) > Math.Abs(available1Angle - angleTo))
            {
                currentAngle = available1Angle;
            }
            if (Math.Abs(currentAngle - angleTo) > Math.Abs(available2Angle - angleTo))
            {
                currentAngle = available2Angle;
            }

            var capY = (currentAngle - angleTo) / (angleFrom - angleTo);
            var capX = (currentRadius - radius) / rad;

            return new Vector2D(capX, capY);
        }

        /// <summary>
        /// Same inverse in the tail frame. CalcBack uses it both as the search target (Y minus 1)
        /// and to convert its results.
        /// </summary>
        private Vector2D BackInverseTransform(Vector2D tback)
        {
            var delta = DeltaAngle;
            var angle = Angle;
            var radius = Radius;
            var rad = radius * RadiusDisplacement;

            var angleFrom = angle - delta;
            var angleTo = angleFrom - CapDisplacement * delta;

            var d = tback - Center;
            var currentAngle = d.Angle;
            var currentRadius = d.Length;

            // setting available angle
            const double angleDelta = 2 * Math.PI;
            var available1Angle = currentAngle - angleDelta;
            var available2Angle = currentAngle + angleDelta;

            if (Math.Abs(currentAngle - angleTo) > Math.Abs(available1Angle - angleTo))
            {
                currentAngle = available1Angle;
            }
            if (Math.Abs(currentAngle - angleTo) > Math.Abs(available2Angle - angleTo))
            {
                currentAngle = available2Angle;
            }

            var backY = (currentAngle - angleTo) / (angleFrom - angleTo);
            var backX = (currentRadius - radius) / rad;

            return new Vector2D(backX, backY);
        }

        /// <summary>
        /// Moves the tip onto the perpendicular bisector of its two neighbours in world space. It
        /// keeps the tip's distance from the line through them, computed as twice the triangle area
        /// over the base length, so the drawn arrowhead is symmetric about that bisector.
        /// </summary>
        private Vector2D CapFix(Vector2D l, Vector2D c, Vector2D r)
        {
            // first we transform points in real coords
            var tl = CapTransform(l);
            var tc = CapTransform(c);
            var tr = CapTransform(r);

            // the calculate new point around these points
            var center = (tl + tr) / 2;
            var normal = (tr - center).Rotate(Math.PI / 2).GetNormalized();
        
            // calculate new point
            var square = GeometryUtilities.CalcTriangleSquare(tl, tc, tr);
            var length = (tr - tl).Length;
            var hight = 2 * square / length;

            var ftc = center + normal * hight;
            // Coinciding neighbours give zero area over zero length, which is NaN; in that case
            // the unadjusted local tip is kept.
            if (Double.IsNaN(ftc.X) || Double.IsNaN(ftc.Y))
            {
                return c;
            }

            // then calculate it position to local cap coords
            return CapInverseTransform(ftc);
        }

        /// <summary>
        /// Rewrites the middle entry in place; the array needs at least three points so that the
        /// middle entry has two neighbours.
        /// </summary>
        private Vector2D[] CapFix(Vector2D[] p)
        {
            var cd = p.Length / 2;
            p[cd] = CapFix(p[cd - 1], p[cd], p[cd + 1]);
            return p;
        }

        /// <summary>
        /// Finds where aim changes sign between s and f by halving the fraction along the segment
        /// until the interval width is at most 0.01, which takes seven halvings, and returns the
        /// interval's middle.
        /// </summary>
        private Vector2D Binary(Vector2D s, Vector2D f, Func<Vector2D, double> aim, bool canIncreaseInterval = false)
        {
            // 0th binary iteration choose between first and second point
            var fs = Math.Sign(aim(s));
            var ff = Math.Sign(aim(f));
            // initializing standard ruthless Math.Sign convertion. It's very strange and ugly method, but simple

            if (fs == ff && canIncreaseInterval)
            {
                var d = (f - s) / 2;
                for (int i = 0; i < 6; i++)
                {
                    s -= d;
                    fs = Math.Sign(aim(s));
                    if (fs != ff)
                    {
                        break;
                    }
                }
            }

            // initializing ruthless hacks end

            if (Math.Abs(aim(s)) < 1e-9 || fs == ff)
            {
                return s;
            }

            if (Math.Abs(aim(f)) < 1e-9)
            {
                return f;
            }

            // standard binary search

            var ar1 = 0.0;
            var ar2 = 1.0;

            var df = f - s;

            while (Math.Abs(ar1 - ar2) > 0.01)  // 1% accuracy
            {
                var am = (ar1 + ar2) / 2;
                var ffs = Math.Sign(aim(s + df * ar1));
                var fam = Math.Sign(aim(s + df * am));

                // If the sign at ar1 equals the sign at the middle, the crossing lies in the upper
                // half.
                if (ffs == fam)
                {
                    ar1 = am;
                }
                else
                {
                    ar2 = am;
                }
            }

            return s + df * (ar1 + ar2) / 2;
        }

        private Vector2D GetPoint(double angle, double r)
        {
            return Center + Vector2D.FromPolar(r, angle);
        }

        private void AddBounsBorderPoint(List<Vector2D> list, double angleFrom, double angleTo, double radius)
        {
            var angle = (angleTo + angleFrom) / 2;
            // A change of cosine sign between the two angles means the arc passes straight above
            // or below the center, so the Center.Y ± radius point chosen by the middle angle's
            // sine is added. A sine sign change likewise adds the left or right point, and zero
            // counts as a change.
            if (Math.Cos(angleFrom) * Math.Cos(angleTo) <= 0)
            {
                list.Add(Math.Sin(angle) > 0 ? new Vector2D(Center.X, Center.Y + radius) : new Vector2D(Center.X, Center.Y - radius));
            }
            if (Math.Sin(angleFrom) * Math.Sin(angleTo) <= 0)
            {
                list.Add(Math.Cos(angle) > 0 ? new Vector2D(Center.X + radius, Center.Y) : new Vector2D(Center.X - radius, Center.Y));
            }
        }
    }
}
