/*
 * Places children in a single row along the second direction, all at the anchor's prime position,
 * with Spacing between neighbours. Positioning chooses which part of the row sits on the anchor.
 */
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.Connections;

class ParallelOrgChartLayoutAlgo : OrgChartLayoutAlgo {
    
    public override void Layout() {
        double shift = 0;


        var positioning = OrgChartElement.Positioning;
        // Center puts the middle of the row on the anchor: if Sum is 30 for sizes 10 and 20 with
        // spacing 5, shift is -12.5 and the positions land at -12.5 and 7.5. Near puts the last
        // child on the anchor, and Far puts the first child there.
        switch (positioning) {
            case OrgChartPositioning.Center: {
                    shift = -(Sum[SecondDirection] + (N - 1) * Spacing[SecondDirection]) / 2 + Data[0].Size[SecondDirection] / 2;
                    break;
                }
            case OrgChartPositioning.Near: {
                    shift = -(Sum[SecondDirection] + (N - 1) * Spacing[SecondDirection]) + Data[N - 1].Size[SecondDirection] / 2 + Data[0].Size[SecondDirection] / 2;
                    break;
                }
            case OrgChartPositioning.Far: {
                    shift = 0;
                    break;
                }
        }

        var startAnchor = Anchor + new Vector2D(PrimeDirection, 0, shift * SecondSign);
        for (int i = 0; i < N; i++) {
            SetLayoutPosition(Data[i], startAnchor, InvertLayoutDirection);
            if (i < N - 1) {
                startAnchor += new Vector2D(PrimeDirection, 0, SecondSign * (Data[i].Size[SecondDirection] / 2 + Spacing[SecondDirection] + Data[i + 1].Size[SecondDirection] / 2));
            }
        }
    }

    public override void Sort(List<INode> children) {
        LayoutSortSecondDirection(children);
    }
}
