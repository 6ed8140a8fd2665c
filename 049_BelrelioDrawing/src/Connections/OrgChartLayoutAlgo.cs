using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Leaves children where they already are and keeps their given order.
    /// </summary>
    class CustomOrgChartLayoutAlgo : OrgChartLayoutAlgo
    {
        public override void Layout() { }
        public override void Sort(List<INode> children) { }
    }

    class LadderOrgChartLayoutAlgo : OrgChartLayoutAlgo
    {
        public override void Layout()
        {
            // Places the middle item first. Each later item hangs off the item two steps back in
            // the order, alternating sides, so two chains grow outward from the middle. N must be
            // at least 1.
            var oi = GetLadderOrder(N);
            SetLayoutPosition(Data[oi[0]], Anchor, InvertLayoutDirection);
            for (int i = 1; i < N; i++)
            {
                var parentRect = Data[oi[Math.Max(i - 2, 0)]].Rect;
                // Odd i goes to the negative SecondSign side and even i to the positive side,
                // matching the left/right alternation of GetLadderOrder.
                var turn = (i - 1) % 2;
                switch (turn)
                {
                    case 0:
                        {
                            var x = OrgChartDirectionHelper.GetPointOnBounds(parentRect, LayoutDirection)[PrimeDirection] + Spacing[PrimeDirection];
                            var y = OrgChartDirectionHelper.GetPointOnBounds(parentRect, LayoutDirection)[SecondDirection] - SecondSign *
                                (parentRect.Size[SecondDirection] / 2 + Spacing[SecondDirection] +
                                Data[oi[i]].Size[SecondDirection] / 2);
                            SetLayoutPosition(Data[oi[i]], new Vector2D(PrimeDirection, x, y), InvertLayoutDirection);
                            break;
                        }
                    case 1:
                        {
                            var x = OrgChartDirectionHelper.GetPointOnBounds(parentRect, LayoutDirection)[PrimeDirection] + Spacing[PrimeDirection];
                            var y = OrgChartDirectionHelper.GetPointOnBounds(parentRect, LayoutDirection)[SecondDirection] + SecondSign *
                                (parentRect.Size[SecondDirection] / 2 + Spacing[SecondDirection] +
                                Data[oi[i]].Size[SecondDirection] / 2);
                            SetLayoutPosition(Data[oi[i]], new Vector2D(PrimeDirection, x, y), InvertLayoutDirection);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The middle index comes first, then indices alternate below and above it. For n = 5 the
        /// order is 2, 1, 3, 0, 4.
        /// </summary>
        private int[] GetLadderOrder(int n)
        {
            int[] oi = new int[n];
            int k = n / 2;
            oi[0] = k;
            int l = k - 1;
            int r = k + 1;
            int p = 1;
            while (l >= 0 || r < n)
            {
                if (l >= 0)
                    oi[p++] = l--;
                if (r < n)
                    oi[p++] = r++;
            }
            return oi;
        }

        public override void Sort(List<INode> children)
        {
            LayoutSortSecondDirection(children);
        }
    }
}
