/*
 * Lays children out in rows of two along the prime direction. Even indices go on the -SecondSign
 * side with one rotated port, and odd indices go on the other side with the opposite port, each
 * offset by Spacing from the anchor line.
 */
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.Connections;

class SideBySide2ColumnOrgChartLayoutAlgo : OrgChartLayoutAlgo {
    
    public override void Layout() {
        var default_port1 = OrgChartDirectionHelper.GetRotateDirection(LayoutDirection);
        var default_port2 = OrgChartDirectionHelper.GetInvertDirection(default_port1);

        var startAnchor = Anchor;
        double size = 0;

        for (int i = 0; i < N; i++) {
            switch (i % 2) {
                case 0: {
                    // The row's extent is the larger size of the pair; for an odd last child,
                    // Math.Min makes it compare with itself. Sizes 10 and 30 place both children
                    // at 15, and with spacing 5 the next row starts 35 further on.
                    size = Math.Max(Data[i].Size[PrimeDirection], Data[Math.Min(N - 1, i + 1)].Size[PrimeDirection]);
                    var pivotPosition = startAnchor + new Vector2D(PrimeDirection, PrimeSign * size / 2, -SecondSign * Spacing[SecondDirection]);
                    SetLayoutPosition(Data[i], pivotPosition, default_port1);
                    break;
                }
                case 1: {
                    var pivotPosition = startAnchor + new Vector2D(PrimeDirection, PrimeSign * size / 2, SecondSign * Spacing[SecondDirection]);
                    SetLayoutPosition(Data[i], pivotPosition, default_port2);
                    
                    startAnchor += new Vector2D(PrimeDirection, PrimeSign * (size + Spacing[PrimeDirection]), 0);
                    break;
                }
            }
        }
    }

    public override void Sort(List<INode> children) {
        LayoutSortMainDirection(children);
    }
}
