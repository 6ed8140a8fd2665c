/*
 * Places the children of an org chart node in two columns on opposite sides of the parent: the
 * first count / 2 children (rounded down) go to one side and the rest to the other. Sort orders
 * the list by the second direction, splits it at the same count / 2 point that Layout uses, and
 * then orders each half by the main direction, so both methods must agree on where the split
 * falls.
 */
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.Connections;

class MapOrgChartLayoutAlgo : OrgChartLayoutAlgo {
    
    public override void Layout() {
        var default_port1 = OrgChartDirectionHelper.GetRotateDirection(OrgChartElement.LayoutDirection);
        var default_port2 = OrgChartDirectionHelper.GetInvertDirection(default_port1);

        // With N = 5, N / 2 is 2, so indices 0 and 1 go to the column on the -SecondSign side and
        // indices 2 to 4 go to the other.
        LayoutColumn(i => i < N / 2, default_port2, GetAnchor(default_port2, SecondDirection, -SecondSign, PrimeDirection, PrimeSign));
        LayoutColumn(i => i >= N / 2, default_port1, GetAnchor(default_port1, SecondDirection, SecondSign, PrimeDirection, PrimeSign));
    }

    void LayoutColumn(Predicate<int> include, OrgChartLayoutDirection dir, Vector2D anchor) {
        double sum = 0;
        int total = 0;
        for (int i = 0; i < N; i++) {
            if (include(i)) {
                total++;
                sum += Data[i].Size[PrimeDirection];
            }
        }
        sum += (total - 1) * Spacing[PrimeDirection];
        // Each column is centred on its anchor along the prime direction. Sizes 10 and 20 with
        // spacing 5 give sum 35 and a starting wall of -17.5, which puts the positions at -12.5
        // and 7.5.
        double wall = -sum / 2.0;
        for (int i = 0; i < N; i++) {
            if (include(i)) {
                wall += Data[i].Size[PrimeDirection] / 2.0;
                var pivotPosition = anchor + new Vector2D(PrimeDirection, PrimeSign * wall, 0);
                SetLayoutPosition(Data[i], pivotPosition, OrgChartDirectionHelper.GetInvertDirection(dir));
                wall += Data[i].Size[PrimeDirection] / 2.0 + Spacing[PrimeDirection];
            }
        }
    }

    public override void Sort(List<INode> children) {
        LayoutSortSecondDirection(children);

        List<INode> left = new List<INode>();
        List<INode> right = new List<INode>();

        for (int i = 0; i < children.Count; i++) {
            if (i < children.Count / 2) {
                left.Add(children[i]);
            }
            else {
                right.Add(children[i]);
            }
        }

        LayoutSortMainDirection(left);
        LayoutSortMainDirection(right);

        for (int i = 0; i < children.Count; i++) {
            if (i < children.Count / 2) {
                children[i] = left[i];
            }
            else {
                children[i] = right[i - children.Count / 2];
            }
        }
    }
}
