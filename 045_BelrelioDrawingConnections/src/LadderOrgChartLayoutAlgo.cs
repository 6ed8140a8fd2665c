/*
 * Places an org-chart parent's children as a ladder: the middle child sits at the anchor and the
 * rest alternate to either side of it along the second axis, each step moving one spacing further
 * along the layout direction. Children are first sorted along the second axis, and the ladder
 * order then decides which side each one takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    internal class LadderOrgChartLayoutAlgo : OrgChartLayoutAlgo
    {
        public override void Layout()
        {
            int[] ord = GetLadderOrder(N);
            // N must be at least one here, since ord[0] is read.
            SetLayoutPosition(Data[ord[0]], Anchor, InvertLayoutDirection);
            for (int i = 1; i < N; i++)
            {
                // Each child hangs off the last child placed on its own side; for i = 1 and i = 2
                // that is the center child, so odd i build the minus-SecondSign side and even i
                // the plus side.
                Rectangle2D prev = Data[ord[Math.Max(i - 2, 0)]].Rect;
                switch ((i - 1) % 2)
                {
                    case 0:
                        SetLayoutPosition(Data[ord[i]], new Vector2D(
                            PrimeDirection,
                            OrgChartDirectionHelper.GetPointOnBounds(prev, LayoutDirection)[PrimeDirection]
                                + PrimeSign * Spacing[PrimeDirection],
                            OrgChartDirectionHelper.GetPointOnBounds(prev, LayoutDirection)[SecondDirection]
                                - SecondSign * (prev.Size[SecondDirection] / 2 + Spacing[SecondDirection]
                                    + Data[ord[i]].Size[SecondDirection] / 2)), InvertLayoutDirection);
                        break;
                    case 1:
                        SetLayoutPosition(Data[ord[i]], new Vector2D(
                            PrimeDirection,
                            OrgChartDirectionHelper.GetPointOnBounds(prev, LayoutDirection)[PrimeDirection]
                                + PrimeSign * Spacing[PrimeDirection],
                            OrgChartDirectionHelper.GetPointOnBounds(prev, LayoutDirection)[SecondDirection]
                                + SecondSign * (prev.Size[SecondDirection] / 2 + Spacing[SecondDirection]
                                    + Data[ord[i]].Size[SecondDirection] / 2)), InvertLayoutDirection);
                        break;
                }
            }
        }

        /// <summary>
        /// Center first, then alternately one to the left and one to the right of it: n = 5 gives
        /// 2, 1, 3, 0, 4 and n = 4 gives 2, 1, 3, 0.
        /// </summary>
        private int[] GetLadderOrder(int n)
        {
            int[] ord = new int[n];
            int center = n / 2;
            ord[0] = center;
            int li = center - 1;
            int ri = center + 1;
            int idx = 1;
            while (li >= 0 || ri < n)
            {
                if (li >= 0)
                {
                    ord[idx++] = li--;
                }
                if (ri < n)
                {
                    ord[idx++] = ri++;
                }
            }

            return ord;
        }

        public override void Sort(System.Collections.Generic.List<INode> children)
        {
            LayoutSortSecondDirection(children);
        }
    }
}
