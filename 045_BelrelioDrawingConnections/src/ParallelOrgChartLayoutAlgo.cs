/*
 * Lays out the N nodes in Data side by side along SecondDirection. Neighbouring centres are half
 * of each node's size plus Spacing apart. The row starts at Anchor, shifted by an amount that
 * OrgChartElement.Positioning selects.
 */
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    internal class ParallelOrgChartLayoutAlgo: OrgChartLayoutAlgo
    {
        public override void Layout()
        {
            double anchorOffset = 0;
            switch (OrgChartElement.Positioning)
            {
                case OrgChartPositioning.Center:
                {
                    var sum = Sum;
                    // Center puts the middle of the row on the anchor: sizes 20 and 40 with
                    // spacing 10 give -35+10 = -25, then 15. Near puts the last node's centre on
                    // the anchor, and Far puts the first node's centre there.
                    anchorOffset = -(sum[SecondDirection] + (N - 1) * Spacing[SecondDirection]) / 2 + Data[0].Size[SecondDirection] / 2;
                    break;
                }
                case OrgChartPositioning.Near:
                {
                    var sum = Sum;
                    anchorOffset = -(sum[SecondDirection] + (N - 1)*Spacing[SecondDirection]) + Data[N - 1].Size[SecondDirection]/2 +
                                   Data[0].Size[SecondDirection]/2;
                    break;
                }
                case OrgChartPositioning.Far:
                    anchorOffset = 0;
                    break;
            }
            var startPos = Anchor + new Vector2D(PrimeDirection, 0, anchorOffset*SecondSign);
            for (int i = 0; i < N; i++)
            {
                SetLayoutPosition(Data[i], startPos, InvertLayoutDirection);
                if (i < N - 1)
                {
                    startPos += new Vector2D(PrimeDirection, 0,
                                             SecondSign*
                                             (Data[i].Size[SecondDirection]/2 + Spacing[SecondDirection] +
                                              Data[i + 1].Size[SecondDirection]/2));
                }
            }
        }

        /// <summary>
        /// Orders children by their positions along the second direction.
        /// </summary>
        public override void Sort(List<INode> children)
        {
            LayoutSortSecondDirection(children);
        }
    }
}
