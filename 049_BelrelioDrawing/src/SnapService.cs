/*
 * Drag snapping works in two stages. NewSnapSession must run first: it collects the snap lines of
 * all visible elements and adds custom "equal gap" lines computed between neighbouring bounding
 * boxes, remembering hint segments for those lines, and removes near-duplicates. Snap then takes
 * the moving lines and a proposed offset and, separately for each of the two directions, finds the
 * nearest compatible pair within sensitivity and replaces that offset component so the lines
 * coincide. Where no pair is found and SnapToGrid is set, the first Control line in that direction
 * is grid-rounded instead. It returns the adjusted offset and the segments to draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing
{
	///<summary>Служба привязки</summary>
	public class SnapService : ISnapService
	{
		///<summary>Создает службу привязки</summary>
		public SnapService(IContainer container)
		{
			Container = container;
		}

		///<summary>Контейнер</summary>
		public IContainer Container { get; private set; }

		///<summary>Шаг сетки</summary>
		public double GridSpacing { get; set; }

		///<summary>Признак привязки к сетке</summary>
		public bool SnapToGrid { get; set; }

		///<summary>Динамическая сетка</summary>
		public bool DynamicGrid { get; set; }

		public double SnapAngle { get; set; }

		///<summary>Еденица измерения документа</summary>
		public MeasureUnit DrawingMeasureUnit { get; set; }

		///<summary>Масштаб</summary>
		public double Scale { get; set; }

		private double SnapDouble(double x)
		{
			// Rounds to the nearest multiple of GridSpacing: spacing 10, x 23 gives 20. Math.Round
			// rounds halves to even, so x 25 gives 2 × 10 = 20 and x 35 gives 40.
			return GridSpacing * Math.Round(x / GridSpacing);
		}

		///<summary>Округляет точку</summary>
		public Vector2D SnapPoint(Vector2D point)
		{
			// The GridSpacing > 0 test keeps SnapDouble from dividing by zero or by a negative
			// step.
			if (SnapToGrid && GridSpacing > 0.0)
			{
				return new Vector2D(SnapDouble(point.X), SnapDouble(point.Y));
			}
			else
			{
				return point;
			}
		}

		public Vector2D SnapSize(Vector2D size)
		{
			// Sizes are rounded exactly like points, component by component.
			return SnapPoint(size);
		}

        /// <summary>
        /// These hint segments are keyed by the generated custom lines. They are rebuilt on each
        /// session and looked up in Snap by the matched target line.
        /// </summary>
        Dictionary<SnapLine, SnapSegment[]> additionalSegments = new Dictionary<SnapLine, SnapSegment[]>();
        List<SnapLine> allSnapLines = new List<SnapLine>();

        public void NewSnapSession(IEnumerable<IDrawingElement> elements)
        {
            additionalSegments.Clear();
            // A null element set gives an empty line list, so Snap then finds no dynamic match.
            allSnapLines = elements != null ? GenerateSnapLineList(elements, additionalSegments) : new List<SnapLine>(); 
            allSnapLines = Sieve(allSnapLines);
        }

        /// <summary>
        /// Lines of the same direction closer than this many units are treated as one line by
        /// Sieve.
        /// </summary>
        const double SameDistance = 2;

        public SnapData Snap(IEnumerable<SnapLine> snapLines, Vector2D offset, double sensitivity)
        {
            SnapData data = new SnapData();
            Vector2D result = offset;


            // Best matches are indexed by (int)Direction. The third item holds the distances of
            // the best pair so far. It starts at sensitivity in its own direction's component and
            // at MaxValue in the other, so only pairs nearer than sensitivity can win.
            Tuple<SnapLine, SnapLine, Vector2D>[] info = new Tuple<SnapLine, SnapLine, Vector2D>[2];
            info[0] = new Tuple<SnapLine, SnapLine, Vector2D>(null, null, new Vector2D(sensitivity, double.MaxValue)) ;
            info[1] = new Tuple<SnapLine, SnapLine, Vector2D>(null, null, new Vector2D(double.MaxValue, sensitivity)) ;

            if (DynamicGrid)
            {
                foreach (SnapLine l1 in snapLines)
                {
                    foreach (SnapLine l2 in allSnapLines)
                    {
                        if (l1.Direction == l2.Direction && AreCompatibility(l1.SnapLineKind, l2.SnapLineKind))
                        {
                            // d is the distance from the moving line, already shifted by the
                            // proposed offset, to the target line. Absolute values are compared.
                            Vector2D d = l1.Point + offset - l2.Point;
                            Vector2D np = d.AbsComponents();
                            Direction nd = l1.Direction;
                            Direction other = Vector2D.PerpendicularDirection(nd);
                            int i = (int)nd;

                            Vector2D mp = info[i].Item3;
                            // A pair wins if it is strictly closer in its own direction, or
                            // equally close within 1e-9 and closer along the perpendicular. With
                            // sensitivity 5, distances (3, 40) then (3, 10): the second replaces
                            // the first.
                            if (np[nd] < mp[nd] || np[nd] < mp[nd] + 1e-9 && np[other] < mp[other])
                            {
                                info[i] = new Tuple<SnapLine, SnapLine, Vector2D>(l1, l2, np);
                            }

                        }
                    }
                }
            }

            for (int i = 0; i < 2; i++)
            {
                Direction d = (Direction)i;
                if (info[i].Item1 != null && info[i].Item2 != null)
                {
                    // The offset component is replaced so the moving line lands exactly on the
                    // target. With moving point 10, offset 7 and target 18, the distance is 1 and
                    // the component becomes 18 − 10 = 8.
                    result[d] = info[i].Item2.Point[d] - info[i].Item1.Point[d];
                    data.SnapSegments.Add(new SnapSegment(info[i].Item1.Point, info[i].Item2.Point));
                    if (additionalSegments.ContainsKey(info[i].Item2))
                    {
                        foreach (SnapSegment ss in additionalSegments[info[i].Item2])
                        {
                            data.SnapSegments.Add(ss);
                        }
                    }
                }
                else if (SnapToGrid)
                {
                    // Grid fallback uses only the first Control line in this direction. With
                    // spacing 10, point 12 and offset 5, the line would sit at 17, which rounds to
                    // 20, so the component becomes 8.
                    foreach (SnapLine sl in snapLines)
                    {
                        if (sl.Direction == d && sl.SnapLineKind == SnapLineKind.Control)
                        {
                            result[d] = SnapPoint(sl.Point + offset)[d] - sl.Point[d];
                            break;
                        }
                    }
                }
            }

            for (int i = 0; i < data.SnapSegments.Count; ++i)
            {
                SnapSegment s = data.SnapSegments[i];
                if (!s.IsHint)
                {
                    // Non-hint segments start at the moving line's original point, so their start
                    // is shifted by the final offset. Hint segments mark gaps between static
                    // rectangles and stay where they are.
                    data.SnapSegments[i] = new SnapSegment(s.Start + result, s.End);
                }
            }

            data.ResultOffset = result;

            return data;
        }

        /// <summary>
        /// Invisible elements contribute nothing. Visible elements always contribute their
        /// provider's lines, but a bounding box with any NaN edge is left out of the gap search.
        /// </summary>
        List<SnapLine> GenerateSnapLineList(IEnumerable<IDrawingElement> elements, Dictionary<SnapLine, SnapSegment[]> additionalSegments)
        {
            List<SnapLine> result = new List<SnapLine>();
            List<Rectangle2D> rectangles = new List<Rectangle2D>();

            foreach (IDrawingElement element in elements)
            {
                if (element.IsVisible)
                {
                    var provider = Container.Resolve<ISnapLinesProvider>(element);
                    result.AddRange(provider.GetSnapLines());
                    Rectangle2D elRect = element.GetBoundingBox();
                    if (!double.IsNaN(elRect.Left) && !double.IsNaN(elRect.Right) && !double.IsNaN(elRect.Top) && !double.IsNaN(elRect.Bottom))
                    {
                        rectangles.Add(elRect);
                    }
                }
            }

            // Additional dynamic snapping
            for(int i=0; i< rectangles.Count; ++i)
            {
                Rectangle2D r = rectangles[i];
                // toLeft is the side, as the sign of the centre difference along d2, on which a
                // neighbour is sought. d1 is the axis along which the two boxes must overlap.
                for (int toLeft = -1; toLeft <= 1; toLeft++)
                {
                    for (int dirInd = 0; dirInd < 2; dirInd++)
                    {
                        Direction d1 = (Direction)dirInd;
                        Direction d2 = Vector2D.PerpendicularDirection(d1);
                        Rectangle2D? otherRect = null;
                        double dvMax = double.MaxValue;
                        for(int j=0; j< rectangles.Count; j++)
                        {
                            if (i != j)
                            {
                                Rectangle2D other = rectangles[j];
                                bool cond = true;
                                // A candidate must overlap r along d1 (they face each other) and
                                // be separated along d2 (there is a gap) on the toLeft side.
                                // Touching edges do not count as overlap.
                                cond &= SegmCross(r.TopLeft[d1], r.BottomRight[d1], other.TopLeft[d1], other.BottomRight[d1]);
                                cond &= !SegmCross(r.TopLeft[d2], r.BottomRight[d2], other.TopLeft[d2], other.BottomRight[d2]);
                                cond &= Math.Sign((other.Center - r.Center)[d2]) == toLeft;
                                if (cond)
                                {
                                    Vector2D delta = other.Center - r.Center;
                                    // dv is the gap between the facing edges. With r centred at 0
                                    // with size 10 and the other centred at 30 with size 20, it is
                                    // 30 − (10 + 5) = 15. The nearest candidate is kept.
                                    double dv = Math.Abs(delta[d2]) - (other.Size / 2 + r.Size / 2)[d2];
                                    if (dv < dvMax)
                                    {
                                        dvMax = dv;
                                        otherRect = other;
                                    }
                                }
                            }
                        }
                        if (otherRect != null)
                        {
                            double v1 = r.Center[d2];
                            double v2 = r.Size[d2] / 2;
                            double v3 = v2 + dvMax;
                            double centerD1 = ((r.Center + otherRect.Value.Center) / 2)[d1];
                            // The line's d2 value mirrors the gap onto r's other side. With v1 0,
                            // v2 5, gap 15 and toLeft 1, v3 is 20 and the value is −20, which is
                            // 15 beyond r's edge at −5.
                            Vector2D linePoint = new Vector2D(d1, centerD1, v1 - toLeft*v3);
                            SnapLine line = new SnapLine(linePoint, d2, SnapLineKind.Custom);
                            result.Add(line);
                            // The two hint segments run from r's edges at v1 ± v2 out to v1 ± v3
                            // and show the equal gaps on both sides.
                            SnapSegment[] at = new[]
                            {
                                new SnapSegment(new Vector2D(d1, centerD1, v1 + v2), new Vector2D(d1, centerD1, v1 + v3)) {IsHint = true},
                                new SnapSegment(new Vector2D(d1, centerD1, v1 - v2), new Vector2D(d1, centerD1, v1 - v3)) {IsHint = true},
                            };
                            additionalSegments[line] = at;

                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps the first line of each group whose members lie within SameDistance of one already
        /// kept, preserving source order. Kind is not compared, so an earlier line wins whatever
        /// its kind.
        /// </summary>
        public List<SnapLine> Sieve(List<SnapLine> source)
        {
            List<SnapLine> result = new List<SnapLine>();

            foreach (SnapLine l1 in source)
            {
                bool add = true;
                for (int i = 0; i < result.Count && add != false; ++i)
                {
                    add &= !AreSame(result[i], l1);
                }
                if (add)
                {
                    result.Add(l1);
                }
            }
            return result;
        }

		///<summary>Признак пересечения отрезков</summary>
        bool SegmCross(double start1, double end1, double start2, double end2)
        {
            // Strict overlap with a 1e-9 margin, assuming start ≤ end. For example, [0, 10] and
            // [10, 20] only touch, so 10 < 10 − 1e-9 is false.
            return Math.Max(start1, start2) < Math.Min(end1, end2) - 1e-9;
        }

		///<summary>Признак совпадения линий</summary>
        bool AreSame(SnapLine line1, SnapLine line2)
        {
            if (line1.Direction != line2.Direction) return false;
            // Only the coordinate named by the line's Direction is compared, so two lines offset
            // only along their own length count as the same.
            double dist = Math.Abs((line1.Point - line2.Point)[line1.Direction]);
            return dist < SameDistance;
        }

        /// <summary>
        /// The test is asymmetric. In Snap, kind1 is the moving line, so a moving Control line may
        /// snap to a custom gap line, but not the other way round.
        /// </summary>
        bool AreCompatibility(SnapLineKind kind1, SnapLineKind kind2)
        {
            if (kind1 == kind2) return true;
            if (kind1 == SnapLineKind.Control && kind2 == SnapLineKind.Custom) return true;
            return false;
        }
	}
}
