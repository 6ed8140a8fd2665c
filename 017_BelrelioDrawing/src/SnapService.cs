/*
 * Snaps moving shapes to the grid and to lines taken from other shapes. NewSnapSession must run
 * first: it rebuilds allSnapLines and additionalSegments from the visible elements, including
 * spacing lines that repeat the gap between neighbouring shapes. Snap pairs the caller's lines
 * with those stored lines, keeps the closest match per direction within the sensitivity, falls
 * back to the grid where nothing matches, and returns the adjusted offset with the guide segments.
 * Without DynamicGrid only grid snapping applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
    
    public class SnapService : ISnapService
    {
        /// <summary>
        /// SnapLine has no Equals override, so keys match by reference: Snap finds hints only for
        /// the same line objects that NewSnapSession created.
        /// </summary>
        private Dictionary<SnapLine, SnapSegment[]> additionalSegments = new Dictionary<SnapLine, SnapSegment[]>();
        
        private const double SameDistance = 2;

        private List<SnapLine> allSnapLines = new List<SnapLine>();

        public SnapService(IContainer container)
        {
            Container = container;
        }

        public IContainer Container { get; private set; }

        public double GridSpacing { get; set; }

        public bool SnapToGrid {get;set;}

        public bool DynamicGrid { get; set; }

        public double SnapAngle { get; set; }

        public MeasureUnit DrawingMeasureUnit { get; set; }
        public double Scale { get; set; }

        private double SnapDouble(double x)
        {
            // Math.Round rounds midpoints to even. With a spacing of 10, 15 becomes 20 but 25 also
            // becomes 20.
            return GridSpacing * Math.Round(x / GridSpacing);
        }
        public Vector2D SnapPoint(Vector2D point)
        {
            // Needs both SnapToGrid and a positive spacing. Otherwise the point comes back
            // unchanged, which also avoids dividing by a zero spacing.
            return SnapToGrid && (GridSpacing > 0.0) ? new Vector2D(SnapDouble(point.X), SnapDouble(point.Y)) : point;
        }
        public Vector2D SnapSize(Vector2D size)
        {
            return SnapToGrid && (GridSpacing > 0.0) ? new Vector2D(SnapDouble(size.X), SnapDouble(size.Y)) : size;
        }

        public void NewSnapSession(IEnumerable<IDrawingElement> elements)
        {
            // Hints are cleared in every case, so turning DynamicGrid off leaves no stale entries.
            additionalSegments.Clear();
            if (DynamicGrid)
            {
                allSnapLines = elements != null ? GenerateSnapLineList(elements, additionalSegments) : new List<SnapLine>();
                // Provider lines are generated before the spacing lines, so in Sieve they win over
                // spacing lines that lie close to them.
                allSnapLines = Sieve(allSnapLines);
            }
            else
            {
                allSnapLines = new List<SnapLine>();
            }
        }

        /// <summary>
        /// offset is the proposed displacement of the caller's lines. The result keeps it on any
        /// axis with no match, replaces it with an exact alignment where a line matches, or rounds
        /// it to the grid when SnapToGrid is on.
        /// </summary>
        public SnapData Snap(IEnumerable<SnapLine> snapLines, Vector2D offset, double sensitivity) 
        {
            SnapData result = new SnapData ();
            
            Vector2D snapOffset = offset;

            // One best match per direction index. The slot's own axis starts at sensitivity, so
            // only closer lines qualify, and the other axis starts at double.MaxValue so the first
            // candidate can win.
            Tuple<SnapLine, SnapLine, Vector2D>[] bestLines = new[]
                {
                    new Tuple<SnapLine, SnapLine, Vector2D>(null, null, new Vector2D(sensitivity, double.MaxValue)),
                    new Tuple<SnapLine, SnapLine, Vector2D>(null, null, new Vector2D(double.MaxValue, sensitivity)),
                };
            
            if (DynamicGrid)
            {
                foreach (var sourceLine in snapLines)
                {
                    foreach (var targetLine in allSnapLines)
                    {
                        // The kinds must be equal, except that a Center source may also match a
                        // Custom spacing line. The reverse pairing is not allowed.
                        if ((sourceLine.Direction == targetLine.Direction)
                            && (AreCompatibility(sourceLine.SnapLineKind, targetLine.SnapLineKind)))
                        {
                            var distanceVector =
                                (sourceLine.Point + offset - targetLine.Point).AbsComponents();
                            var mainDirection = sourceLine.Direction;
                            var additionalDirection = Vector2D.PerpendicularDirection(mainDirection);
                            var mainIndex = (int)mainDirection;
                            var oldDistance = bestLines[mainIndex].Item3;
                            // A strictly closer line wins. A line equal within 1e-9 on the main
                            // axis wins only if it is closer on the perpendicular axis. Example:
                            // main distances 3 and 3 with perpendicular distances 50 then 20, so
                            // the second line replaces the first.
                            if (
                                (distanceVector[mainDirection] < oldDistance[mainDirection]) 
                                || ((distanceVector[mainDirection] < (oldDistance[mainDirection] + 1e-9)) 
                                && (distanceVector[additionalDirection] < oldDistance[additionalDirection]))
                                )
                                bestLines[mainIndex] = 
                                    new Tuple<SnapLine, SnapLine, Vector2D>(sourceLine, targetLine, distanceVector);
                        }
                    }
                }
            }
            for (var i = 0; i < 2; i++)
            {
                var direction = (Direction)i;
                if (bestLines[i].Item1 != null && bestLines[i].Item2 != null)
                {
                    // The component becomes the exact gap between the two points, replacing the
                    // proposed offset on that axis instead of adding to it.
                    snapOffset[direction] = bestLines[i].Item2.Point[direction] - bestLines[i].Item1.Point[direction];
                    result.SnapSegments.Add(new SnapSegment(bestLines[i].Item1.Point, bestLines[i].Item2.Point));
                    if (additionalSegments.ContainsKey(bestLines[i].Item2))
                        foreach (var item in additionalSegments[bestLines[i].Item2])
                            result.SnapSegments.Add(item);
                }
                else if (SnapToGrid)
                {
                    // The grid fallback uses the first Center line of this direction. Example:
                    // spacing 10, point 3, offset 14: 17 snaps to 20, so the offset component
                    // becomes 17.
                    foreach (var sourceLine in snapLines)
                    {
                        if (sourceLine.Direction == direction && sourceLine.SnapLineKind == SnapLineKind.Center )
                        {
                            snapOffset[direction] = SnapPoint(sourceLine.Point + offset)[direction] - sourceLine.Point[direction];
                            break;
                        }
                    }
                }
            }

            for (var i = 0; i < result.SnapSegments.Count; i++)
            {
                var item = result.SnapSegments[i];
                // Non-hint segments were built from the unmoved source point, so their start is
                // shifted by the final offset. Hint segments already sit at absolute positions.
                if (!item.IsHint)
                    result.SnapSegments[i] = new SnapSegment(item.Start + snapOffset, item.End);
            }
            result.ResultOffset = snapOffset;
            return result;
        }

        /// <summary>
        /// For each shape A and each axis, finds the nearest shape B that overlaps A on axeMain and
        /// lies apart on axeOn. It then adds a Custom line that mirrors that gap on A's other side,
        /// plus two hint segments. Example: A has centre 5 and half size 5, and B spans 14..20 on
        /// axeOn. The gap is 12 - 8 = 4, k is 1 and delta is 9, so the line sits at 5 - 9 = -4,
        /// with hints running 10..14 and 0..-4.
        /// </summary>
        private List<SnapLine> GenerateSnapLineList(IEnumerable<IDrawingElement> elements,
            Dictionary<SnapLine, SnapSegment[]> additionalSegments)
        {
            var generatedSnapLines = new List<SnapLine>();
            var bounds = new List<Rectangle2D>();
            foreach (var item in elements)
            {
                if (!item.IsVisible)
                    continue;
                var provider = Container.Resolve<ISnapLinesProvider>(item);
                // Shapes whose bounds contain NaN still contribute their snap lines, and only the
                // spacing analysis skips them.
                generatedSnapLines.AddRange(provider.GetSnapLines());
                var itemBounds = item.GetBoundingBox();
                if (double.IsNaN(itemBounds.Left) || double.IsNaN(itemBounds.Right) || double.IsNaN(itemBounds.Top) || double.IsNaN(itemBounds.Bottom))
                    continue;
                bounds.Add(itemBounds);
            }

            for (var i = 0; i < bounds.Count; i++)
            {
                var rectA = bounds[i];
                for (int k = -1; k <= 1; k++)
                {
                    for (int axeIndex = 0; axeIndex < 2; axeIndex++)
                    {
                        var axeMain = (Direction)axeIndex;
                        var axeOn = Vector2D.PerpendicularDirection(axeMain);

                        Rectangle2D? closestRect = null;
                        double minDistance = double.MaxValue;
                        for (var j = 0; j < bounds.Count; j++)
                        {
                            if (i == j) continue;
                            var rectB = bounds[j];

                            var check1 = SegmCross(rectA.TopLeft[axeMain], rectA.BottomRight[axeMain],
                                rectB.TopLeft[axeMain], rectB.BottomRight[axeMain]);
                            var check2 = SegmCross(rectA.TopLeft[axeOn], rectA.BottomRight[axeOn],
                                rectB.TopLeft[axeOn], rectB.BottomRight[axeOn]);

                            var check3 = (Math.Sign((rectB.Center - rectA.Center)[axeOn]) == k);

                            // B must overlap A along axeMain, must not overlap it along axeOn, and
                            // its centre must lie on side k, compared with Math.Sign.
                            if (!check1 || check2 || !check3)
                                continue;

                            var distance = Math.Abs((rectB.Center - rectA.Center)[axeOn]) -
                                           (rectB.Size/2 + rectA.Size/2)[axeOn];
                            if (distance >= minDistance)
                                continue;

                            minDistance = distance;
                            closestRect = rectB;
                        }
                        if (!closestRect.HasValue)
                            continue;

                        var mainPos = rectA.Center[axeOn];
                        var mainDelta = rectA.Size[axeOn] / 2;
                        var delta = mainDelta + minDistance;
                        // The line sits midway between both centres along axeMain.
                        var secondaryPos = ((rectA.Center + closestRect.Value.Center) / 2)[axeMain];
                        var snapLine = new SnapLine(new Vector2D(axeMain, secondaryPos, mainPos - k * delta), axeOn,
                            SnapLineKind.Custom);
                        generatedSnapLines.Add(snapLine);
                        additionalSegments[snapLine] = new SnapSegment[] { 
                            new SnapSegment(new Vector2D(axeMain, secondaryPos, mainPos + mainDelta), new Vector2D(axeMain, secondaryPos, mainPos + delta)){IsHint = true}, 
                            new SnapSegment(new Vector2D(axeMain, secondaryPos, mainPos - mainDelta), new Vector2D(axeMain, secondaryPos, mainPos - delta)){IsHint = true}, 
                        };
                    }
                }
            }

            return generatedSnapLines;
        }

        /// <summary>
        /// Keeps the first line of each cluster: a line is dropped when a kept line has the same
        /// direction and lies less than SameDistance away along it. Example: lines at 100, 101.5
        /// and 102, where 101.5 is dropped and 102 is kept because 2 is not less than 2. The order
        /// of source decides which line survives.
        /// </summary>
        public List<SnapLine> Sieve(List<SnapLine> source)
        {
            var result = new List<SnapLine>();
            foreach (var item in source)
            {
                var isOpen = true;
                for (var i = 0; i < result.Count && isOpen; i++)
                {
                    isOpen &= !AreSame(result[i], item);
                }
                if (isOpen)
                    result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// True when intervals a..b and c..d overlap by more than 1e-9, so touching intervals such
        /// as 0..10 and 10..20 do not count. Expects a ≤ b and c ≤ d.
        /// </summary>
        private bool SegmCross(double a, double b, double c, double d) 
        {
            return Math.Max(a, c) < Math.Min(b, d) - 1e-9;
        }

        private bool AreCompatibility(SnapLineKind kind1, SnapLineKind kind2)
        {
            if (kind1 == kind2)
                return true;
            if (kind1 == SnapLineKind.Center && kind2 == SnapLineKind.Custom)
                return true;
            return false;
        }

        private bool AreSame(SnapLine line1, SnapLine line2)
        {
            if (line1.Direction != line2.Direction)
                return false;
            // Only the component along line1's direction is compared, and the perpendicular
            // position is ignored.
            return Math.Abs((line1.Point - line2.Point)[line1.Direction]) < SameDistance;
        }
    }
}
