/*
 * Lays children out in rows of four along the prime direction, two on each side of the anchor
 * line: an inner pair at Spacing and an outer pair beyond it. The row's extent is the largest
 * prime size in the group, and the row advances only after its fourth slot.
 */
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.Connections;

class SideBySide4ColumnOrgChartLayoutAlgo : OrgChartLayoutAlgo {
    
    public override void Layout() {
        var default_port1 = OrgChartDirectionHelper.GetRotateDirection(LayoutDirection);
        var default_port2 = OrgChartDirectionHelper.GetInvertDirection(default_port1);

        var startAnchor = Anchor;
        double size = 0;
        // order maps a slot to a child index. In a full group, Data[i + 1] and Data[i + 2] take
        // the inner slots, and Data[i] and Data[i + 3] take the outer ones.
        var order = GetColumnOrder(N);

        for (int i = 0; i < N; i++) {
            switch (i % 4) {
                case 0: {
                    size = MathUtilities.Max(Data[i].Size[PrimeDirection], Data[Math.Min(N - 1, i + 1)].Size[PrimeDirection], Data[Math.Min(N - 1, i + 2)].Size[PrimeDirection], Data[Math.Min(N - 1, i + 3)].Size[PrimeDirection]);
                    var pivotPosition = startAnchor + new Vector2D(PrimeDirection, PrimeSign * size / 2, -SecondSign * Spacing[SecondDirection]);
                    SetLayoutPosition(Data[order[i]], pivotPosition, default_port1);
                    break;
                }
                case 1: {
                    var pivotPosition = startAnchor + new Vector2D(PrimeDirection, PrimeSign * size / 2, SecondSign * Spacing[SecondDirection]);
                    SetLayoutPosition(Data[order[i]], pivotPosition, default_port2);
                    break;
                }
                case 2: {
                    // An outer slot sits beyond the inner child on its side, at twice Spacing plus
                    // that child's second-direction size.
                    var pivotPosition = startAnchor + new Vector2D(PrimeDirection, PrimeSign * size / 2, -SecondSign * (Spacing[SecondDirection] * 2 + Data[order[i - 2]].Size[SecondDirection]));
                    SetLayoutPosition(Data[order[i]], pivotPosition, default_port1);
                    break;
                }
                case 3: {
                    var pivotPosition = startAnchor + new Vector2D(PrimeDirection, PrimeSign * size / 2, SecondSign * (Spacing[SecondDirection] * 2 + Data[order[i - 2]].Size[SecondDirection]));
                    SetLayoutPosition(Data[order[i]], pivotPosition, default_port2);
                    
                    startAnchor += new Vector2D(PrimeDirection, PrimeSign * (size + Spacing[PrimeDirection]), 0);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Permutes indices within each group of four. Missing members are skipped and later entries
    /// move up, so n = 3 gives [1, 2, 0] and n = 5 gives [1, 2, 0, 3, 4].
    /// </summary>
    static int[] GetColumnOrder(int n) {
        int[] order = new int[n];
        int j = 0;
        for (int i = 0; i < n; i += 4) {
            if (i + 1 < n) {
                order[j++] = i + 1;
            }
            if (i + 2 < n) {
                order[j++] = i + 2;
            }
            if (i < n) {
                order[j++] = i;
            }
            if (i + 3 < n) {
                order[j++] = i + 3;
            }
        }
        return order;
    }

    public override void Sort(List<INode> children) {
        LayoutSortMainDirection(children);
    }
}
