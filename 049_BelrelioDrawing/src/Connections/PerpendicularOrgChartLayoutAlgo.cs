/*
 * Stacks children along the prime direction, starting half the first child's size away from the
 * anchor and leaving Spacing between neighbours. Positioning sets the offset along the second
 * direction and the direction passed for every child.
 */
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.Connections;

class PerpendicularOrgChartLayoutAlgo : OrgChartLayoutAlgo {
    
    public override void Layout() {
        OrgChartLayoutDirection direction = OrgChartDirectionHelper.GetInvertDirection(LayoutDirection);
        double shift = 0;
        
        var positioning = OrgChartElement.Positioning;
        // Center keeps the stack on the anchor and uses the inverted layout direction. Near and
        // Far shift the stack by half of Rect's second-direction size, toward the negative or
        // positive SecondSign side, and use Right or Left respectively.
        switch(positioning) {
            case OrgChartPositioning.Center: {
                shift = 0;
                direction = OrgChartDirectionHelper.GetInvertDirection(LayoutDirection);
                break;
            }
            case OrgChartPositioning.Near: {
                shift = -Rect.Size[SecondDirection] / 2;
                direction = OrgChartLayoutDirection.Right;
                break;
            }
            case OrgChartPositioning.Far: {
                shift = Rect.Size[SecondDirection] / 2;
                direction = OrgChartLayoutDirection.Left;
                break;
            }
        }
        var startAnchor = Anchor + new Vector2D(PrimeDirection, PrimeSign * Data[0].Size[PrimeDirection] / 2, shift * SecondSign);
        for (int i = 0; i < N; i++) {
            SetLayoutPosition(Data[i], startAnchor, direction);
            if (i < N - 1) {
                // Sizes 10 and 20 with spacing 5 put the positions at 5 and 25.
                startAnchor += new Vector2D(PrimeDirection, PrimeSign * (Data[i].Size[PrimeDirection] / 2 + Spacing[PrimeDirection] + Data[i + 1].Size[PrimeDirection] / 2), 0);
            }
        }
    }

    public override void Sort(List<INode> children) {
        LayoutSortMainDirection(children);
    }
}
