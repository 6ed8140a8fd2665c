/*
 * Spreads vertices evenly along one axis and keeps each vertex's other coordinate. For the edge
 * and centre kinds, the first and last vertex in sorted order stay put and the rest get equally
 * spaced edges or centres. The jag kinds instead make every gap between neighbours equal. Sorting
 * works on a copy, so the graph's own vertex order is unchanged.
 */
using Belrelio;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    class DistributeGraphLayoutAlgoArgs : GraphLayoutAlgoArgs
    {
        public DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind layoutKind)
        {
            this.LayoutKind = layoutKind;
        }

        public DistributeGraphLayoutKind LayoutKind { get; set; }
    }
    class DistributeGraphLayoutAlgo : AbstractGraphLayoutAlgo<DistributeGraphLayoutAlgoArgs>
    {

        public override void ParameterizedLayout(Graph graph, DistributeGraphLayoutAlgoArgs args)
        {
            int n = graph.VertexCount;
            // With two or fewer vertices the outer pair already fixes the spacing, so nothing
            // moves; this also keeps n - 1 from being zero.
            if (n <= 2)
            {
                return;
            }
            var l = new List<Vertex>();
            l.AddRange(graph.VertexList);
            // A kind not listed here leaves every vertex in place.
            switch (args.LayoutKind)
            {
                case (DistributeGraphLayoutKind.HorizontalLeft):
                    {
                        // Math.Sign turns the double difference into -1, 0 or 1; casting it
                        // straight to int would turn a difference like 0.4 into 0 and treat the
                        // pair as equal.
                        l.Sort((a, b) => Math.Sign(a.Left - b.Left));
                        // Equal steps between the outermost left edges: lefts 0, 10 and 60 give dx
                        // = 30, so the middle vertex's left edge moves to 30. Point is the centre,
                        // hence the added half width.
                        double dx = Math.Abs(l[0].Left - l[n - 1].Left) / (n-1);
                        for(int i = 0; i< n; i++)
                        {
                            l[i].Point = new Vector2D(l[0].Left + dx * i + l[i].Width / 2, l[i].Point.Y);
                        }
                    }
                    break;
                case (DistributeGraphLayoutKind.HorizontalRight):
                    {
                        l.Sort((a, b) => Math.Sign(a.Right - b.Right));
                        double dx1 = Math.Abs(l[0].Right - l[n - 1].Right) / (n - 1);
                        for (int i = 0; i < n; i++)
                        {
                            // Right edges are spaced instead, so half the width is subtracted to
                            // get the centre.
                            l[i].Point = new Vector2D(l[0].Right + dx1 * i - l[i].Width / 2, l[i].Point.Y);
                        }
                    }
                    break;
                case (DistributeGraphLayoutKind.HorizontalCenter):
                    {
                        l.Sort((a, b) => Math.Sign(a.CenterX - b.CenterX));
                        double dx2 = Math.Abs(l[0].CenterX - l[n - 1].CenterX) / (n - 1);
                        for (int i = 0; i < n; i++)
                        {
                            l[i].Point = new Vector2D(l[0].CenterX + dx2 * i, l[i].Point.Y);
                        }
                    }
                    break;
                case (DistributeGraphLayoutKind.HorizontalJag):
                    {
                        l.Sort((a, b) => Math.Sign(a.CenterX - b.CenterX));

                        // Total free space is the sum of the gaps between neighbours' facing
                        // edges; overlapping neighbours contribute a negative gap.
                        double width = 0;
                        for (int i = 0; i < n - 1; i++)
                        {
                            width += l[i + 1].CenterX - l[i].CenterX - l[i + 1].Width / 2 - l[i].Width / 2;
                        }

                        // Dividing by n - 1, the number of gaps, gives the equal gap. Example:
                        // widths of 10 and centres 0, 20, 60 give gaps 10 and 30, so dx3 = 20. The
                        // second vertex then moves to 0 + 5 + 20 + 5 = 30, and the third stays at
                        // 60.
                        double dx3 = width / (n - 1);

                        // Starts at 1 so the first vertex stays, and reads the previous vertex's
                        // already moved Point, so the order of updates matters.
                        for (int i = 1; i < n; i++)
                        {
                            l[i].Point = new Vector2D(l[i - 1].Point.X + l[i-1].Width/2 + dx3 + l[i].Width / 2, l[i].Point.Y);
                        }
                    }
                    break;
                // The vertical kinds repeat the horizontal logic on Y with heights and leave X as
                // it was.
                case (DistributeGraphLayoutKind.VerticalTop):
                    {
                        l.Sort((a, b) => Math.Sign(a.Top - b.Top));
                        double dx = Math.Abs(l[0].Top - l[n - 1].Top) / (n - 1);
                        for (int i = 0; i < n; i++)
                        {
                            l[i].Point = new Vector2D(l[i].Point.X, l[0].Top + dx * i + l[i].Height / 2);
                        }
                    }
                    break;
                case (DistributeGraphLayoutKind.VerticalBottom):
                    {
                        l.Sort((a, b) => Math.Sign(a.Bottom - b.Bottom));
                        double dx = Math.Abs(l[0].Bottom - l[n - 1].Bottom) / (n - 1);
                        for (int i = 0; i < n; i++)
                        {
                            l[i].Point = new Vector2D(l[i].Point.X, l[0].Bottom + dx * i - l[i].Height / 2);
                        }
                    }
                    break;
                case (DistributeGraphLayoutKind.VerticalCenter):
                    {
                        l.Sort((a, b) => Math.Sign(a.CenterY - b.CenterY));
                        double dx2 = Math.Abs(l[0].CenterY - l[n - 1].CenterY) / (n - 1);
                        for (int i = 0; i < n; i++)
                        {
                            l[i].Point = new Vector2D(l[i].Point.X, l[0].CenterY + dx2 * i);
                        }
                    }
                    break;
                case (DistributeGraphLayoutKind.VerticalJag):
                    {
                        l.Sort((a, b) => Math.Sign(a.CenterY - b.CenterY));

                        double height = 0;
                        for (int i = 0; i < n - 1; i++)
                        {
                            height += l[i + 1].CenterY - l[i].CenterY - l[i + 1].Height / 2 - l[i].Height / 2;
                        }

                        double dy3 = height / (n - 1);

                        for (int i = 1; i < n; i++)
                        {
                            l[i].Point = new Vector2D(l[i].Point.X, l[i-1].Point.Y + l[i-1].Height/2 + dy3 + l[i].Height / 2);
                        }
                    }
                    break;
            }
        }

        public override DistributeGraphLayoutAlgoArgs GetDefaultArgs(Graph graph)
        {
            return new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalCenter);
        }
    }

}
