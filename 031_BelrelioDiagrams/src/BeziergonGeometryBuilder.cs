/*
 * Converts a drawing geometry into beziergons appended to a shared list. geometry.Build routes
 * each group back through BuildGeometry for every sub-geometry, and each path to
 * BuildPathGeometry. That method turns the segments into points, closes or joins the ends, merges
 * points less than 1 unit apart and marks straight-through points Smooth.
 */
using System.Collections.Generic;
using System.Linq;
using Belrelio.Drawing;

namespace Belrelio.Diagrams
{
    public class BeziergonGeometryBuilder : DrawingGeometryBuilderBase
    {
        private readonly List<Beziergon> beziergons;

        public static void BuildGeometry(List<Beziergon> beziergons, DrawingGeometry geometry)
        {
            var builder = new BeziergonGeometryBuilder(beziergons);
            geometry.Build(builder);
        }

        public BeziergonGeometryBuilder(List<Beziergon> beziergons)
        {
            this.beziergons = beziergons;
        }

        public override void BuildGeometryGroup(DrawingGeometryGroup geometryGroup)
        {
            foreach (var subGeometry in geometryGroup.SubGeometrys)
			{
                BuildGeometry(beziergons, subGeometry);
			}
        }

        public override void BuildPathGeometry(DrawingPathGeometry pathGeometry)
        {
            var b = new Beziergon();
            b.IsClosed = pathGeometry.IsFilled;

            b.Points.Add(new BeziergonPoint
			{
				Position = pathGeometry.StartPoint,
				Mode = BeziergonPointMode.Independent
			});

			foreach (var segment in pathGeometry.Segments)
			{
                BeziergonSegmentBuilder.BuildSegment(b, segment);
			}

			// A closed path gets an explicit closing line unless its last point already lies
			// within 1 unit of the start; an open filled path instead gets handles a third of the
			// way along the chord between its ends.
			if (pathGeometry.IsClosed)
			{
				var diff = b.Points.First().Position - b.Points.Last().Position;
				if (diff.Length > 1)
				{
					BeziergonSegmentBuilder.BuildSegment(b, new DrawingLineSegment(pathGeometry.StartPoint));
				}
			}
			else if (pathGeometry.IsFilled)
			{
				var first = b.Points.First();
				var last = b.Points.Last();
				first.PreviousControlPointDisplacement = (last.Position - first.Position) / 3;
				last.NextControlPointDisplacement = (first.Position - last.Position) / 3;
			}
			for (int i = 0; i < b.Points.Count - 1; i++)
			{
				// The while loop removes a whole run of near-duplicates at one index, and the
				// surviving later point takes over the removed point's previous handle. The last
				// point is never removed, so at least one point remains.
				while (i < b.Points.Count - 1 && (b.Points[i].Position - b.Points[i + 1].Position).Length < 1)
				{
					b.Points[i + 1].PreviousControlPointDisplacement = b.Points[i].PreviousControlPointDisplacement;
					b.Points.RemoveAt(i);
				}
			}
			var first2 = b.Points[0];
			var last2 = b.Points.Last();
			var diff2 = first2.Position - last2.Position;
			// Drops a last point that repeats the start of a closed, filled path, keeping its
			// handle on the first point.
			if (diff2.Length < 1 && b.Points.Count > 1 && pathGeometry.IsClosed && pathGeometry.IsFilled)
			{
				first2.PreviousControlPointDisplacement = last2.PreviousControlPointDisplacement;
				b.Points.RemoveAt(b.Points.Count - 1);
			}

			for (var i = 0; i < b.Points.Count; i++)
			{
				var point = b.Points[i];
				if (GeometryUtilities.PointsOnSameLine(new[] { point.PreviousControlPointDisplacement, Vector2D.Empty, point.NextControlPointDisplacement }))
				{
					b.Points[i].Mode = BeziergonPointMode.Smooth;
				}
			}

			if (b.Points.Count > 1)
			{
				beziergons.Add(b);
			}
        }
    }
}
