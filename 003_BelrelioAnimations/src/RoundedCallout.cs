/*
 * Draws a rounded-corner callout as one path: GetSideNumber picks the side facing the tail tip,
 * one of four builders lays out eleven points walking the box with that side last, and
 * CreateGeometryCore joins them with lines, corner arcs and a polyline through the tail. The
 * corner radius is capped by the indents and sets the tail handles' minimum corner distance.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Belrelio.Animations
{
    [StoredClass("Animations.RoundedCallout")]
    public class RoundedCallout : CalloutBase, ISupportCornerRounding
    {
        private double cornerRadius = 0.0;

        [DefaultValue(0.0)]
        [StoredProperty]
        public double CornerRadius
        {
            get
            {
                return cornerRadius;
            }
            set
            {
                SetGeometryProperty(ref cornerRadius, value, "CornerRadius");
            }
        }

        public double EffectiveCornerRadius
        {
            get
            {
                // For Size (100, 50) and indents 0.2 and 0.6 the cap is 50 · 0.6 = 30.
                double mi = Math.Max(ActualRightIndent, ActualLeftIndent);
                return MathUtilities.Clamp(CornerRadius, 0, Math.Min(Size.X, Size.Y) * mi);
            }
            set
            {
                // The setter caps at half the shorter dimension, a different limit from the
                // getter's, so a value read back can be smaller than the one stored.
                CornerRadius = MathUtilities.Clamp(value, 0, Math.Min(Size.X, Size.Y) / 2);
            }
        }

        protected override double MinLeftIndent()
        {
            // Keeps the handle at least one corner radius from its corner.
            return EffectiveCornerRadius;
        }

        protected override double MinRightIndent()
        {
            return EffectiveCornerRadius;
        }

        private List<Vector2D> GetUpPoints()
        {
            double sx = this.Size.X, sy = this.Size.Y;
            double mx = this.ActualControlPoint.X, my = this.ActualControlPoint.Y;
            double R = EffectiveCornerRadius;
            var pts = new List<Vector2D>();
            // Every builder uses one layout: 0–6 walk three sides with corners between 1–2, 3–4
            // and 5–6; 7–9 are near base point, tip and far base point; 10 ends the tail side.
            // Here the tail is on the top edge, walked right to left.
            pts.Add(new Vector2D(0, R));
            pts.Add(new Vector2D(0, sy - R));
            pts.Add(new Vector2D(R, sy));
            pts.Add(new Vector2D(sx - R, sy));
            pts.Add(new Vector2D(sx, sy - R));
            pts.Add(new Vector2D(sx, R));
            pts.Add(new Vector2D(sx - R, 0));
            pts.Add(new Vector2D(sx * (1 - ActualLeftIndent), 0));
            pts.Add(new Vector2D(mx, my));
            pts.Add(new Vector2D(sx * ActualRightIndent, 0));
            pts.Add(new Vector2D(R, 0));
            return pts;
        }

        private List<Vector2D> GetLeftPoints()
        {
            double sx = this.Size.X, sy = this.Size.Y;
            double mx = this.ActualControlPoint.X, my = this.ActualControlPoint.Y;
            double R = EffectiveCornerRadius;
            var pts = new List<Vector2D>();
            // Tail on the left edge, walked downward, with base points at Size.Y · LeftIndent and
            // Size.Y · (1 - RightIndent).
            pts.Add(new Vector2D(R, sy));
            pts.Add(new Vector2D(sx - R, sy));
            pts.Add(new Vector2D(sx, sy - R));
            pts.Add(new Vector2D(sx, R));
            pts.Add(new Vector2D(sx - R, 0));
            pts.Add(new Vector2D(R, 0));
            pts.Add(new Vector2D(0, R));
            pts.Add(new Vector2D(0, sy * ActualLeftIndent));
            pts.Add(new Vector2D(mx, my));
            pts.Add(new Vector2D(0, sy - sy * ActualRightIndent));
            pts.Add(new Vector2D(0, sy - R));
            return pts;
        }

        private List<Vector2D> GetRightPoints()
        {
            double sx = this.Size.X, sy = this.Size.Y;
            double mx = this.ActualControlPoint.X, my = this.ActualControlPoint.Y;
            double R = EffectiveCornerRadius;
            var pts = new List<Vector2D>();
            // Tail on the right edge, walked upward from Size.Y · (1 - LeftIndent) to Size.Y ·
            // RightIndent.
            pts.Add(new Vector2D(sx - R, 0));
            pts.Add(new Vector2D(R, 0));
            pts.Add(new Vector2D(0, R));
            pts.Add(new Vector2D(0, sy - R));
            pts.Add(new Vector2D(R, sy));
            pts.Add(new Vector2D(sx - R, sy));
            pts.Add(new Vector2D(sx, sy - R));
            pts.Add(new Vector2D(sx, sy - ActualLeftIndent * sy));
            pts.Add(new Vector2D(mx, my));
            pts.Add(new Vector2D(sx, ActualRightIndent * sy));
            pts.Add(new Vector2D(sx, R));
            return pts;
        }

        private List<Vector2D> GetDownPoints()
        {
            double sx = this.Size.X, sy = this.Size.Y;
            double mx = this.ActualControlPoint.X, my = this.ActualControlPoint.Y;
            double R = EffectiveCornerRadius;
            var pts = new List<Vector2D>();
            // Tail on the bottom edge, walked left to right from Size.X · LeftIndent to Size.X ·
            // (1 - RightIndent).
            pts.Add(new Vector2D(sx, sy - R));
            pts.Add(new Vector2D(sx, R));
            pts.Add(new Vector2D(sx - R, 0));
            pts.Add(new Vector2D(R, 0));
            pts.Add(new Vector2D(0, R));
            pts.Add(new Vector2D(0, sy - R));
            pts.Add(new Vector2D(R, sy));
            pts.Add(new Vector2D(ActualLeftIndent * sx, sy));
            pts.Add(new Vector2D(mx, my));
            pts.Add(new Vector2D(sx - ActualRightIndent * sx, sy));
            pts.Add(new Vector2D(sx - R, sy));
            return pts;
        }

        private List<Vector2D> GetPoints()
        {
            int n = GetSideNumber();
            // Any value outside 0–2 draws the tail on the left.
            switch (n)
            {
                case 0:
                    return GetUpPoints();
                case 1:
                    return GetRightPoints();
                case 2:
                    return GetDownPoints();
                case 3:
                default:
                    return GetLeftPoints();
            }
        }
        protected override DrawingGeometry CreateGeometryCore(ElementUpdateArgs args)
        {
            // Start at point 0, alternate straight edges and radius-r corner arcs, run the tail as
            // one polyline through points 7–10, and close with a corner arc back to point 0.
            var pts = GetPoints();
            Vector2D r = new Vector2D(EffectiveCornerRadius, EffectiveCornerRadius);
            DrawingPathGeometry pg = new DrawingPathGeometry(pts[0] + this.Location);
            pg.AddLine(pts[1] + this.Location);
            pg.AddArc(r, 90, 0, 0, pts[2] + Location);
            pg.AddLine(pts[3] + Location);
            pg.AddArc(r, 90, 0, 0, pts[4] + Location);
            pg.AddLine(pts[5] + Location);
            pg.AddArc(r, 90, 0, 0, pts[6] + Location);

            pg.AddPolyLine(new Vector2D[] { pts[7] + Location, pts[8] + Location, pts[9] + Location, pts[10] + Location });
            pg.AddArc(r, 90, 0, 0, pts[0] + Location);
            return pg;
        }
    }
}
