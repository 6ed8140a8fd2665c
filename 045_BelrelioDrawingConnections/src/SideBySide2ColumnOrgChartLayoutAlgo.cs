/*
 * Lays out an org chart in two columns. Children are taken in pairs: the first of each pair goes
 * on one side of the anchor line and the second on the other, each facing its own side. Rows
 * advance along the prime direction by the taller member plus spacing, and sorting defers to
 * LayoutSortMainDirection.
 */
namespace Belrelio.Drawing.Connections
{
    internal class SideBySide2ColumnOrgChartLayoutAlgo : OrgChartLayoutAlgo
	{
        public override void Layout()
        {
            // The two columns face opposite directions, both turned relative to the layout
            // direction.
            OrgChartLayoutDirection firstRotateDirection = OrgChartDirectionHelper.GetRotateDirection(this.LayoutDirection);
            OrgChartLayoutDirection secondRotateDirection = OrgChartDirectionHelper.GetInvertDirection(firstRotateDirection);

            Vector2D layoutPoint = this.Anchor;

            double rowHeight = 0.0;
            for (int i = 0; i < this.N; ++i)
            {
                switch (i % 2)
                {
                    case 0:
                        {
                            Vector2D size = this.Data[i].Size;
                            // Row height is the larger size of this node and the next along the
                            // prime direction; for a last unpaired node, the Min clamp compares it
                            // with itself.
                            rowHeight = System.Math.Max(size[PrimeDirection], this.Data[System.Math.Min(N - 1, i + 1)].Size[PrimeDirection]);
                            Vector2D layoutPointNodeA = layoutPoint + new Vector2D(PrimeDirection, PrimeSign * rowHeight / 2.0, -SecondSign * Spacing[SecondDirection]);
                            this.SetLayoutPosition(this.Data[i], layoutPointNodeA, firstRotateDirection);
                        }
                        break;
                    case 1:
                        {
                            Vector2D layoutPointNodeB = layoutPoint + new Vector2D(PrimeDirection, PrimeSign * rowHeight / 2.0, SecondSign * Spacing[SecondDirection]);
                            this.SetLayoutPosition(this.Data[i], layoutPointNodeB, secondRotateDirection);
                            // Only the second node of a pair advances the row, by the row height
                            // plus the prime spacing.
                            layoutPoint += new Vector2D(PrimeDirection, PrimeSign * (rowHeight + Spacing[PrimeDirection]), 0.0);
                        }
                        break;
                }
            }
		}

        public override void Sort(System.Collections.Generic.List<INode> children)
        {
            LayoutSortMainDirection(children);
        }
	}
}
