/*
 * Draws a ring of curved arrows. ArrowCycle holds the geometry settings that all arrows share, and
 * each ArrowCyclePart draws one arrow over its share of the circle. An arrow's head (cap) and tail
 * notch (back) are small point lists in band-relative coordinates, which CapTransform and
 * BackTransform map onto the circle. The inverse transforms and the Binary bisection helper fit
 * each tail notch to the head of the previous part. Provider classes add drag handles for band
 * thickness, head length and clearance, plus an add-element command, and they allow parts only
 * under an ArrowCycle.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts;

[StoredClass("FlowCharts.ArrowCycle")]
public class ArrowCycle : Cycle
{
    public ArrowCycle()
    {

    }

    /// <summary>
    /// RadiusDisplacement is the half-thickness of the arrow band as a fraction of Radius. The raw
    /// value is stored unclamped, and ActualRadiusDisplacement gives the clamped view.
    /// </summary>
    public static readonly AutomatedPropertyKey RadiusDisplacementPropertyKey = new AutomatedPropertyKey();
    [AutomatedProperty(DefaultValue = 0.15, IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public double RadiusDisplacement
    {
        get => (double)GetValue(RadiusDisplacementPropertyKey);
        set => SetValue(RadiusDisplacementPropertyKey, value);
    }

    public double ActualRadiusDisplacement
    {
        // A stored 0.9 reads as 0.6. The setter stores the clamped value, not the raw input.
        get => MathUtilities.Clamp(RadiusDisplacement, 0.01, 0.6);
        set => RadiusDisplacement = MathUtilities.Clamp(value, 0.01, 0.6);
    }

    public static readonly AutomatedPropertyKey ClearancePropertyKey = new AutomatedPropertyKey();
    [AutomatedProperty(DefaultValue = 0.03, IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public double Clearance
    {
        get => (double)GetValue(ClearancePropertyKey);
        set => SetValue(ClearancePropertyKey, value);
    }

    /// <summary>
    /// Each part loses RelativeClearance times its angular step on each side, so neighbouring
    /// arrows are separated by twice that. The upper limit of 0.49 keeps at least 2% of the step
    /// for the arrow itself.
    /// </summary>
    public double RelativeClearance
    {
        get => MathUtilities.Clamp(Clearance, 0, 0.49);
        set => Clearance = MathUtilities.Clamp(value, 0, 0.49);
    }

    public double AbsoluteClearance
    {
        get
        {
            // The step is the arc length of one part at Radius. With Radius 100 and Count 4 it is
            // about 157.08, so a clearance of 0.03 gives about 4.71.
            double radStep = 2 * Math.PI * Radius / Count;
            return radStep * RelativeClearance;
        }
        set
        {
            // A zero Radius or Count would make the step zero, so the setter then leaves Clearance
            // unchanged.
            if (Math.Abs(Radius) > 0 && Count > 0)
            {
                double radStep = 2 * Math.PI * Radius / Count;
                RelativeClearance = value / radStep;
            }
        }
    }

    public static readonly AutomatedPropertyKey CapDisplacementPropertyKey = new AutomatedPropertyKey();
    [AutomatedProperty(DefaultValue = 0.3, IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public double CapDisplacement
    {
        get => (double)GetValue(CapDisplacementPropertyKey);
        set => SetValue(CapDisplacementPropertyKey, value);
    }

    /// <summary>
    /// Head length as a multiple of a part's DeltaAngle, clamped to 0..2. At 2 the head spans the
    /// whole arrow.
    /// </summary>
    public double RelativeCapDisplacement
    {
        get => MathUtilities.Clamp(CapDisplacement, 0, 2);
        set => CapDisplacement = MathUtilities.Clamp(value, 0, 2);
    }

    public static readonly AutomatedPropertyKey KindPropertyKey =
        new AutomatedPropertyKey(ArrowCycleKind.Common);
    [AutomatedProperty(IsNotNull = true)]
    [UpdatesVisuals]
    [UpdatesLayout]
    public ArrowCycleKind Kind
    {
        get => (ArrowCycleKind)GetValue(KindPropertyKey);
        set => SetValue(KindPropertyKey, value);
    }
}

[StoredClass("FlowCharts.ArrowCyclePart")]
public class ArrowCyclePart : CyclePartBase
{
    /// <summary>
    /// Null when the part is not under an ArrowCycle. Most of the properties below read through it
    /// and need a parent.
    /// </summary>
    public new ArrowCycle Parent => base.Parent as ArrowCycle;

    public static readonly AutomatedPropertyKey HorizontalTextPropertyKey = new AutomatedPropertyKey(false);
    [AutomatedProperty(IsNotNull = true)]
    [UpdatesVisuals]
    public bool HorizontalText
    {
        get => (bool)GetValue(HorizontalTextPropertyKey);
        set => SetValue(HorizontalTextPropertyKey, value);
    }

    public double RadiusDisplacement => Parent.RadiusDisplacement;
    public double AbsoluteClearance => Parent.AbsoluteClearance;
    public double RelativeClearance => Parent.RelativeClearance;
    /// <summary>
    /// Reads the parent's clamped RelativeCapDisplacement, not the raw CapDisplacement value.
    /// </summary>
    public double CapDisplacement => Parent.RelativeCapDisplacement;
    public ArrowCycleKind Kind => Parent.Kind;
    /// <summary>
    /// Half of the angle the arrow covers. With Count 4 and clearance 0.03 this is π/4 × 0.94 ≈
    /// 0.738 rad, and the arrow spans Angle ± DeltaAngle.
    /// </summary>
    public double DeltaAngle => 2 * Math.PI / Count / 2 * (1 - 2 * RelativeClearance);
    public Vector2D CapDisplacementPoint
    {
        get
        {
            var cap = GetCap();
            // Takes the cap point just before the middle one, for example the inner barb (-1.6, 0)
            // of the common cap, in world coordinates. The adorner uses it as the head-length
            // handle.
            return CapTransform(cap[cap.Length / 2 - 1]);
        }
    }

    public Vector2D CapCenterPoint
    {
        get
        {
            var cap = GetCap();
            // The middle cap point is the tip, after CapFix has recentred it.
            return CapTransform(cap[cap.Length / 2]);
        }
    }

    /// <summary>
    /// Combines the mapped cap and back points with the points where the outer arc crosses the
    /// circle's horizontal and vertical axes. A curve can bulge past all of its defining points
    /// there.
    /// </summary>
    public override Rectangle2D Bounds
    {
        get
        {
            var pointsCap = GetCap();
            var pointsBack = GetBack();
            var points = pointsCap.Select(CapTransform).ToList();
            points.AddRange(pointsBack.Select(BackTransform));
            double cAngle = Angle;
            double dAngle = DeltaAngle;
            // Uses the outer edge of the band. The inner edge lies closer to the centre, so it
            // never sets an extreme.
            double cRadius = Radius + Radius * RadiusDisplacement;
            double angleFrom = cAngle - dAngle;
            double angleTo = cAngle + dAngle - CapDisplacement * dAngle;
            AddBounsBorderPoint(points, angleFrom, angleTo, cRadius);
            // A lone part covers almost the whole circle, where the arc can cross the same axis
            // twice and a single sign test misses both crossings. Splitting the arc into three
            // pieces catches them.
            if (Count == 1)
            {
                double angleStart = angleFrom;
                double angleDelta = (angleTo - angleFrom) / 3;
                for (int i = 0; i < 3; i++)
                    AddBounsBorderPoint(points, angleStart + i * angleDelta, angleStart + i * angleDelta + angleDelta, cRadius);
            }
            return Rectangle2D.BuildByPoints(points.ToArray());
        }
    }
    public override Rectangle2D TextBounds
    {
        get
        {
            double angle = Angle;
            double r = Radius;
            double halfSide = r * 0.5;
            // The text area is a square with side Radius, centred on the middle radius at the
            // part's Angle. For Radius 100 it is 100×100.
            return new Rectangle2D(Center + new Vector2D(r * Math.Cos(angle), r * Math.Sin(angle)) - new Vector2D(halfSide, halfSide),
                new Vector2D(halfSide * 2, halfSide * 2));
        }
    }

    public override double TextRotation
    {
        get
        {
            if (HorizontalText)
                return 0;
            double angle = Angle;
            double dAngle = DeltaAngle;
            var p1 = new Vector2D(Math.Cos(angle + dAngle), Math.Sin(angle + dAngle));
            var p2 = new Vector2D(Math.Cos(angle - dAngle), Math.Sin(angle - dAngle));
            // Uses the chord between the arrow's two ends. It takes the direction that points
            // towards larger X, so the angle stays within ±90° and the text never appears upside
            // down.
            return GeometryUtilities.ConvertToDegrees(p1.X < p2.X ? (p2 - p1).Angle : (p1 - p2).Angle);
        }
    }

    protected override void DrawContent(IDrawingContext context)
    {
        // The cap and back are built here once and then passed to DrawArrow, rather than rebuilt
        // inside it.
        var cap = GetCap();
        var back = GetBack();
        DrawArrow(context, cap, back);
        double angle = Angle;
        double radius = Radius;
        Vector2D center = Center + new Vector2D(radius * Math.Cos(angle), radius * Math.Sin(angle));
        context.DrawCentralText(Text, TextRotation, center, TextAlignment, this.GetFont(), TextFill, TextBackground, TextFormat);
    }

    /// <summary>
    /// Builds one closed outline. It starts at the inner end of the back, follows the inner arc to
    /// the first cap point, runs through the cap points to the outer side, follows the outer arc
    /// back to the last back point, and then runs through the interior back points.
    /// </summary>
    private void DrawArrow(IDrawingContext context, Vector2D[] cap, Vector2D[] back)
    {
        double radius = Radius;
        var center = Center;
        double rad = radius * RadiusDisplacement;
        double rad1 = radius - rad;
        double rad2 = radius + rad;
        var newCap = new Vector2D[cap.Length];
        for (int i = 0; i < cap.Length; i++)
            newCap[i] = CapTransform(cap[i]);
        var newBack = new Vector2D[back.Length];
        for (int i = 0; i < back.Length; i++)
            newBack[i] = BackTransform(back[i]);
        // The first back point and the first cap point both have X = -1, so the arc that follows
        // has radius Radius - rad.
        var geometryPath = new DrawingPathGeometry(newBack[0], true, true);
        AddArc(geometryPath, new Vector2D(rad1, rad1), newBack[0], center, newCap[0], DrawingSweepDirection.Clockwise, newCap[0]);
        for (int i = 1; i < newCap.Length; i++)
            geometryPath.AddLine(newCap[i]);
        AddArc(geometryPath, new Vector2D(rad2, rad2), newBack.Last(), center, newCap.Last(), DrawingSweepDirection.Counterclockwise, newBack.Last());
        // Walks down from the second-to-last back point to index 1, because the end points are
        // already joined by the two arcs.
        for (int i = newBack.Length - 2; i > 0; i--)
            geometryPath.AddLine(newBack[i]);
        this.DrawGeometry(context, geometryPath);
    }

#pragma warning disable IDE0060 // Удалите неиспользуемый параметр
    /// <summary>
    /// Measures the angle at b between a and c, converts it to degrees, and replaces it with 360
    /// minus that angle when the orientation test marks the arc as large. The same test sets the
    /// large-arc flag passed to the path.
    /// </summary>
    private void AddArc(DrawingPathGeometry path, Vector2D size, Vector2D a, Vector2D b, Vector2D c, DrawingSweepDirection direction, Vector2D end)
    {
        double startAngle = GeometryUtilities.ConvertToDegrees(GeometryUtilities.GetAngleBy3Points(a, b, c));
        bool largeArc = GeometryUtilities.GetAngleOrientation(a, b, c) > 0;
        if (largeArc)
            startAngle = 360 - startAngle;
        path.AddArc(size, startAngle, largeArc, direction, end);
    }
#pragma warning restore IDE0060 // Удалите неиспользуемый параметр

    /// <summary>
    /// Common and Common2 share one head shape, and any other kind falls back to the plain head.
    /// </summary>
    public Vector2D[] GetCap()
    {
        switch (Kind)
        {
            case ArrowCycleKind.Common:
                return GetCommonCap();
            case ArrowCycleKind.Common2:
                return GetCommonCap();
            case ArrowCycleKind.Plain:
                return GetPlainCap();
            case ArrowCycleKind.Complex:
                return GetComplexCap();
            default:
                return GetPlainCap();
        }
    }

    public Vector2D[] GetBack()
    {
        // Common2 uses a fixed slanted tail. Every other kind fits its tail to the previous
        // arrow's head, so the arrows nest into each other.
        if (Kind == ArrowCycleKind.Common2)
            return GetSegmBack();
        return GetCoolBack();
    }

    /// <summary>
    /// In cap lists, X runs from -1 (inner edge) to 1 (outer edge) across the band, and Y runs from
    /// 0 at the head's base to 1 at the tip. Every list has an odd length, so the middle element is
    /// the tip that CapFix adjusts.
    /// </summary>
    private Vector2D[] GetPlainCap() =>
        CapFix(new[] {
            new Vector2D(-1, 0),
            new Vector2D(0.25, 1),
            new Vector2D(1, 0)});

    private Vector2D[] GetCommonCap() =>
        CapFix(new[] {
            new Vector2D(-1, 0),
            new Vector2D(-1.6, 0),
            new Vector2D(0.25, 1),
            new Vector2D(1.7, 0),
            new Vector2D(1, 0)});

    private Vector2D[] GetComplexCap() =>
        CapFix(new[] {
            new Vector2D(-1, 0),
            new Vector2D(-0.5, 0),
            new Vector2D(-0.5, 0.3),
            new Vector2D(-0.8, 0.3),
            new Vector2D(0, 1),
            new Vector2D(0.8, 0.3),
            new Vector2D(0.5, 0.3),
            new Vector2D(0.5, 0),
            new Vector2D(1, 0)});

    /// <summary>
    /// Back coordinates use the same X scale, with Y = 1 at the arrow's tail angle. Values slightly
    /// above or below 1 give a slanted cut.
    /// </summary>
    private Vector2D[] GetSegmBack() =>
        new[] {
            new Vector2D(-1, 1.1),
            new Vector2D(1, 0.9),
        };

    /// <summary>
    /// Throws when this part is not in its parent's Elements, or when the previous element is not
    /// an ArrowCyclePart.
    /// </summary>
    private Vector2D[] GetCoolBack()
    {
        int index = Parent.Elements.IndexOf(this);
        if (index == -1)
            throw new("Wrong child");
        int n = Count;
        // Steps back one place with wrap-around: index 0 with n = 4 gives 3. With a single part,
        // the previous part is the part itself, which works because GetCap never calls GetBack.
        index = (index + n - 1) % n;
        if (Parent.Elements[index] is not ArrowCyclePart prev)
            throw new("Wrong child");
        var cap = prev.GetCap();
        int mid = cap.Length / 2;
        return CalcBack(
            prev.CapTransform(cap[mid - 1]),
            prev.CapTransform(cap[mid]),
            prev.CapTransform(cap[mid + 1])
            );
    }

#pragma warning disable S104
    /// <summary>
    /// Fits a notch shaped like the previous head (l, c, r in world coordinates) onto this part's
    /// tail. It moves the previous tip forward along its axis until it reaches this part's tail
    /// angle, shifts the two sides of the head by the same amount, and then slides each side until
    /// it meets the inner or outer edge of the band. The result is returned in back-local
    /// coordinates.
    /// </summary>
    private Vector2D[] CalcBack(Vector2D l, Vector2D c, Vector2D r)
    {
        var center = Center;
        double radius = Radius;
        double rad = radius * RadiusDisplacement;
        double rad1 = radius - rad;
        double rad2 = radius + rad;
        // Searches along a direction that runs from the middle of the head's base towards its tip,
        // over a distance of three times AbsoluteClearance.
        var n1 = (c - (l + r) / 2).GetReScaleVector(AbsoluteClearance * 3);
        var n = Binary(c, c + n1, (Vector2D p) => BackInverseTransform(p).Y - 1);
        // When the search gets no closer than 0.1 in back Y to the tail angle, no good fit exists,
        // so the fixed slanted tail is used instead.
        if (Math.Abs(BackInverseTransform(n).Y - 1) > 0.1)
        {
            return GetSegmBack();
        }
        else
            n1 = n - c;
        // Binary is allowed to widen its interval here, because the shifted side point may start
        // outside the band. The inner side is matched to radius rad1 and the outer side to rad2.
        var ln = Binary(l + n1, c + n1, (Vector2D p) =>
        {
            var l = (p - center).Length;
            return l - rad1;
        }, true);
        var rn = Binary(r + n1, c + n1, (Vector2D p) =>
        {
            var l = (p - center).Length;
            return l - rad2;
        }, true);
        // A notch whose tip falls on or beyond the outer edge of the band would poke out of the
        // arrow, so the fixed tail is used instead.
        if ((n - center).Length >= rad2)
            return GetSegmBack();
        return new[] { BackInverseTransform(ln),
            BackInverseTransform(n),
            BackInverseTransform(rn) };
    }
#pragma warning restore S104

    /// <summary>
    /// Maps cap-local (X, Y) onto the circle. X scales the radial offset by rad, so with Radius 100
    /// and displacement 0.15, X = 1 lands at radius 115. Y interpolates the angle from the head's
    /// base (angleTo - CapDisplacement × DeltaAngle) to the tip angle Angle + DeltaAngle.
    /// </summary>
    private Vector2D CapTransform(Vector2D cap)
    {
        double dAngle = DeltaAngle;
        double cAngle = Angle;
        double cRadius = Radius;
        double rad = cRadius * RadiusDisplacement;
        double angleTo = cAngle + dAngle;
        double angle = angleTo - CapDisplacement * dAngle;
        double cAngleN = ((angleTo - angle) * cap.Y) + angle;
        double cRadiusN = (cRadius) + (rad * cap.X);
        return GetPoint(cAngleN, cRadiusN);
    }

    /// <summary>
    /// Same mapping as CapTransform, but anchored at the tail angle Angle - DeltaAngle. Y = 1 lands
    /// exactly on the tail, and Y = 0 lies one head length further back.
    /// </summary>
    private Vector2D BackTransform(Vector2D back)
    {
        double dAngle = DeltaAngle;
        double cAngle = Angle;
        double cRadius = Radius;
        double rad = cRadius * RadiusDisplacement;
        double angleTo = cAngle - dAngle;
        double angle = angleTo - CapDisplacement * dAngle;
        double cAngleN = ((angleTo - angle) * back.Y) + angle;
        double cRadiusN = (cRadius) + (rad * back.X);
        return GetPoint(cAngleN, cRadiusN);
    }

    private Vector2D CapInverseTransform(Vector2D tcap)
    {
        double dAngle = DeltaAngle;
        double cAngle = Angle;
        double cRadius = Radius;
        double rad = cRadius * RadiusDisplacement;
        double angleTo = cAngle + dAngle;
        double angle = angleTo - CapDisplacement * dAngle;
        Vector2D d = tcap - Center;
        double curAngle = d.Angle;
        double r = d.Length;
        // The polar angle can come back on a different 2π branch from the base angle. The two
        // checks move it to whichever of the three branches lies closest before the angle is
        // normalised.
        double groundAngle = curAngle - 2 * Math.PI;
        double overAngle = curAngle + 2 * Math.PI;
        if (Math.Abs(curAngle - angle) > Math.Abs(groundAngle - angle))
            curAngle = groundAngle;
        if (Math.Abs(curAngle - angle) > Math.Abs(overAngle - angle))
            curAngle = overAngle;
        // Inverts the angle interpolation, so a point at the tip angle gives Y = 1 and a point at
        // the base angle gives Y = 0.
        double cCurAngle = (curAngle - angle) / (angleTo - angle);
        return new Vector2D(((r - cRadius) / rad), cCurAngle);
    }

    private Vector2D BackInverseTransform(Vector2D tback)
    {
        double dAngle = DeltaAngle;
        double cAngle = Angle;
        double cRadius = Radius;
        double rad = cRadius * RadiusDisplacement;
        double angleTo = cAngle - dAngle;
        double angle = angleTo - CapDisplacement * dAngle;
        Vector2D d = tback - Center;
        double curAngle = d.Angle;
        double r = d.Length;
        double groundAngle = curAngle - 2 * Math.PI;
        double overAngle = curAngle + 2 * Math.PI;
        if (Math.Abs(curAngle - angle) > Math.Abs(groundAngle - angle))
            curAngle = groundAngle;
        if (Math.Abs(curAngle - angle) > Math.Abs(overAngle - angle))
            curAngle = overAngle;
        double cCurAngle = (curAngle - angle) / (angleTo - angle);
        return new Vector2D(((r - cRadius) / rad), cCurAngle);
    }

    /// <summary>
    /// Moves the head's tip so that it sits over the middle of the base chord in world coordinates,
    /// at the same height the triangle l, c, r already had. The result is mapped back into cap
    /// coordinates.
    /// </summary>
    private Vector2D CapFix(Vector2D l, Vector2D c, Vector2D r)
    {
        var nl = CapTransform(l);
        var nc = CapTransform(c);
        var nr = CapTransform(r);
        var nm = (nl + nr) / 2;
        var normal = (nr - nm).Rotate(Math.PI / 2).GetNormalized();
        double square = GeometryUtilities.CalcTriangleSquare(nl, nc, nr);
        double length = (nr - nl).Length;
        double height = 2 * square / length;
        var point = nm + normal * height;
        // A zero-length base makes the height a division by zero, which produces NaN here. The
        // original tip is then kept.
        if (double.IsNaN(point.X) || double.IsNaN(point.Y))
            return c;
        return CapInverseTransform(point);
    }

    /// <summary>
    /// Changes the passed array in place and returns the same array.
    /// </summary>
    private Vector2D[] CapFix(Vector2D[] p)
    {
        int mid = p.Length / 2;
        p[mid] = CapFix(p[mid - 1], p[mid], p[mid + 1]);
        return p;
    }

    /// <summary>
    /// Bisects the segment from s to f for a sign change of aim and returns a point within 1% of
    /// the segment length from it. When both ends have the same sign and widening is allowed, s is
    /// moved back by half the original segment up to six times, so the segment can grow to four
    /// times its length. When no sign change is found, s is returned, and callers must check how
    /// good the result is.
    /// </summary>
    private Vector2D Binary(Vector2D s, Vector2D f, Func<Vector2D, double> aim, bool canIncreaseInterval = false)
    {
        int st = Math.Sign(aim(s));
        int fn = Math.Sign(aim(f));
        if ((st == fn) & canIncreaseInterval)
        {
            var shift = (f - s) / 2d;
            for (int i = 0; i < 6; i++)
            {
                s -= shift;
                st = Math.Sign(aim(s));
                if (st != fn)
                    break;
            }
        }
        // Also covers the case where no bracket was found: s is returned unrefined.
        if (Math.Abs(aim(s)) < 0.000000001 || st == fn)
            return s;
        if (Math.Abs(aim(f)) < 0.000000001)
            return f;
        double l = 0;
        double r = 1;

        var d = (f - s);
        // The loop works on the fraction t of the segment and stops once the bracket is narrower
        // than 0.01, which takes about seven halvings.
        while (Math.Abs(l - r) > 0.01)
        {
            double m = (l + r) / 2;
            if (Math.Sign(aim(s + (d * l))) == Math.Sign(aim(s + (d * m))))
                l = m;
            else
                r = m;
        }
        return s + (d * ((l + r) / 2));
    }

    private Vector2D GetPoint(double angle, double r) =>
        Center + Vector2D.FromPolar(r, angle);

    /// <summary>
    /// A sign change in cos between the two angles means the arc crosses the vertical axis, so the
    /// top or bottom point of the circle is added, chosen by the sine of the mid angle. A sign
    /// change in sin does the same for the left or right point.
    /// </summary>
    private void AddBounsBorderPoint(List<Vector2D> list, double angleFrom, double angleTo, double radius)
    {
        double angle = (angleTo + angleFrom) / 2;
        if (Math.Cos(angleFrom) * Math.Cos(angleTo) <= 0)
            list.Add(Math.Sin(angle) > 0 ? new Vector2D(Center.X, Center.Y + radius) : new Vector2D(Center.X, Center.Y - radius));
        if (Math.Sin(angleFrom) * Math.Sin(angleTo) <= 0)
            list.Add(Math.Cos(angle) > 0 ? new Vector2D(Center.X + radius, Center.Y) : new Vector2D(Center.X - radius, Center.Y));
    }
}

    [AdornersProvider(typeof(ArrowCycle))]
    public class ArrowCycleAdornersProvider : AdornersProvider<ArrowCycle>
    {
        public override void GetAdorners(ArrowCycle element, IList<Adorner> adorners)
        {
            base.GetAdorners(element, adorners);

            this.AddAdornerPoint(adorners, element,
                e => GetRadiusDisplacementControlPoint(e),
                (e, v) => SetRadiusDisplacementControlPoint(e, v),
                "Center,Radius,StartAngle,RadiusDisplacement,Clearance");

            this.AddAdornerPoint(adorners, element,
                e => GetCapDisplacementControlPoint(e),
                (e, v) => SetCapDisplacementControlPoint(e, v),
                "Center,Radius,StartAngle,RadiusDisplacement,CapDisplacement,Clearance");

            this.AddAdornerPoint(adorners, element,
                e => GetClearanceControlPoint(e),
                (e, v) => SetClearanceControlPoint(e, v),
                "Center,Radius,StartAngle,RadiusDisplacement,CapDisplacement,Clearance");
        }

        /// <summary>
        /// Placed on the inner edge of the band at StartAngle.
        /// </summary>
        public Vector2D GetRadiusDisplacementControlPoint(ArrowCycle element)
        {
            return element.Center + Vector2D.FromPolar(element.Radius * (1 - element.ActualRadiusDisplacement),
                                                        element.StartAngle);
        }

        public void SetRadiusDisplacementControlPoint(ArrowCycle element, Vector2D value)
        {
            if (Math.Abs(element.Radius) < 1e-9)
                return;
            // The drag distance is capped at Radius. With Radius 100, dragging to 80 from the
            // centre gives 1 - 0.8 = 0.2, and the ActualRadiusDisplacement setter then clamps that
            // into 0.01..0.6.
            double newRadius = Math.Min(element.Radius, (element.Center - value).Length);
            element.ActualRadiusDisplacement = 1 - newRadius / element.Radius;
        }

        /// <summary>
        /// All three handles are based on the first part only. The cycle's centre is the fallback
        /// when there are no parts or the first element is not an ArrowCyclePart.
        /// </summary>
        public Vector2D GetCapDisplacementControlPoint(ArrowCycle element)
        {
            if (element.Elements.Count == 0)
                return element.Center;
            ArrowCyclePart part = element.Elements[0] as ArrowCyclePart;
            if (part == null)
                return element.Center;
            return part.CapDisplacementPoint;
        }

        public void SetCapDisplacementControlPoint(ArrowCycle element, Vector2D value)
        {
            if (element.Elements.Count == 0)
                return;
            ArrowCyclePart part = element.Elements[0] as ArrowCyclePart;
            if (part == null)
                return;
            Vector2D p0 = part.CapCenterPoint;
            Vector2D p1 = value;
            Vector2D p2 = element.Center;
            // The angle at the centre between the tip and the dragged point is divided by
            // DeltaAngle. With DeltaAngle 0.5 rad, a 0.15 rad angle gives a head length of 0.3.
            double angle = GeometryUtilities.GetAngleBy3Points(p0, p2, p1);
            element.RelativeCapDisplacement = angle / part.DeltaAngle;
        }

        public Vector2D GetClearanceControlPoint(ArrowCycle element)
        {
            if (element.Elements.Count == 0)
                return element.Center;
            ArrowCyclePart part = element.Elements[0] as ArrowCyclePart;
            if (part == null)
                return element.Center;
            return part.CapCenterPoint;
        }

        public void SetClearanceControlPoint(ArrowCycle element, Vector2D value)
        {
            if (element.Elements.Count == 0)
                return;
            ArrowCyclePart part = element.Elements[0] as ArrowCyclePart;
            if (part == null)
                return;
            var angle2 = 2 * Math.PI / element.Count;
            Vector2D p0 = value;
            // This is the boundary between the first part and the next one, half a step past the
            // part's Angle.
            Vector2D p1 = element.Center + Vector2D.FromPolar(element.Radius, part.Angle + angle2 / 2);
            Vector2D p2 = element.Center;
            double angle = GeometryUtilities.GetAngleBy3Points(p0, p2, p1);
            // The angle from the boundary divided by the full step is the clearance fraction. With
            // Count 4 the step is π/2, so an angle of π/40 gives 0.05.
            element.RelativeClearance= angle / angle2;
        }
    }

    [SmartTagsProvider(typeof(ArrowCycle))]
    public class ArrowCycleSmartTagsProvider : SmartTagsProvider<ArrowCycle>
    {
        public override void GetSmartTags(ArrowCycle element, IList<SmartTagItem> items)
        {
            items.Add(new SmartTagCommandItem(Localize("AddElement", "Add element"),
                        "\uE109",
                        () =>
                        {
                            // Adds the new part at the end of Elements with the "Node" style.
                            element.Elements.Add(new ArrowCyclePart
                            {
                                StyleName = "Node"
                            });
                        }));
            base.GetSmartTags(element, items);
        }
    }

    [DesignTimeBehaviour(typeof(ArrowCyclePart))]
    public class ArrowCyclePartDesignTimeBehaviour : DesignTimeBehaviour<ArrowCyclePart>
    {
        public override bool CanBeChildOf(ArrowCyclePart element, object parentElement)
        {
            // Parts are only accepted under an ArrowCycle.
            return parentElement is ArrowCycle;
        }
    }
