/*
 * Lays out an org-chart parent's children as two columns on opposite sides of it. Sort orders
 * children along the second axis, splits them at Count/2 and sorts each half along the main axis;
 * Layout uses the same N/2 split, placing the first half in one column and the rest in the other,
 * each centered on its own anchor.
 */
using System;
namespace Belrelio.Drawing.Connections
{
    internal class MapOrgChartLayoutAlgo : OrgChartLayoutAlgo
    {
        public override void Layout()
        {
            OrgChartLayoutDirection dir1 = OrgChartDirectionHelper.GetRotateDirection(OrgChartElement.LayoutDirection);
            OrgChartLayoutDirection dir2 = OrgChartDirectionHelper.GetInvertDirection(dir1);
            LayoutColumn((i) => i < N / 2, dir2, GetAnchor(dir2, SecondDirection, -SecondSign, PrimeDirection, PrimeSign));
            LayoutColumn((i) => i >= N / 2, dir1, GetAnchor(dir1, SecondDirection, SecondSign, PrimeDirection, PrimeSign));
        }

        private void LayoutColumn(Predicate<int> include, OrgChartLayoutDirection dir, Vector2D anchor)
        {
            double sum = 0;
            int validCount = 0;
            for (int i = 0; i < N; i++)
            {
                if (include(i))
                {
                    validCount++;
                    sum += Data[i].Size[PrimeDirection];
                }
            }

            // Stack length is the children's sizes plus one spacing between neighbours, and offset
            // starts half that length back so the stack is centered: sizes 10 and 20 with spacing
            // 5 give 35, with centers at -12.5 and 7.5.
            sum += (validCount - 1) * Spacing[PrimeDirection];
            double offset = -sum / 2;
            for (int i = 0; i < N; i++)
            {
                if (include(i))
                {
                    offset += Data[i].Size[PrimeDirection] / 2;
                    Vector2D pivotPosition = anchor + new Vector2D(PrimeDirection, PrimeSign * offset, 0);
                    // Each child is attached at its bounds point on the side opposite the column
                    // direction.
                    SetLayoutPosition(Data[i], pivotPosition, OrgChartDirectionHelper.GetInvertDirection(dir));
                    offset += Data[i].Size[PrimeDirection] / 2 + Spacing[PrimeDirection];
                }
            }
        }

        public override void Sort(System.Collections.Generic.List<INode> children)
        {
            LayoutSortSecondDirection(children);

            // An odd count puts the extra child in the second half, matching the i >= N / 2 column
            // in Layout; N = 1 leaves the first column empty.
            System.Collections.Generic.List<INode> children1 = new System.Collections.Generic.List<INode>();
            System.Collections.Generic.List<INode> children2 = new System.Collections.Generic.List<INode>();
            for (int i = 0; i < children.Count; i++)
            {
                if (i < children.Count / 2)
                {
                    children1.Add(children[i]);
                }
                else
                {
                    children2.Add(children[i]);
                }
            }

            LayoutSortMainDirection(children1);
            LayoutSortMainDirection(children2);

            for (int i = 0; i < children.Count; i++)
            {
                if (i < children.Count / 2)
                {
                    children[i] = children1[i];
                }
                else
                {
                    children[i] = children2[i - children.Count / 2];
                }
            }
        }
    }
}
