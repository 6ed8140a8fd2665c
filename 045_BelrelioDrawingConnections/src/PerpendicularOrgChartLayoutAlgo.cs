/*
 * Places an org-chart node's children in one row along the main direction, each one stepped from
 * the last by half of both sizes plus a spacing. The row is shifted off the axis, and the
 * children's facing direction chosen, from the element's Positioning.
 */
using Belrelio;
using System.Collections.Generic;

namespace Belrelio.Drawing.Connections
{
    internal class PerpendicularOrgChartLayoutAlgo : OrgChartLayoutAlgo
    {
        public override void Layout()
        {
            OrgChartLayoutDirection dir = OrgChartDirectionHelper.GetInvertDirection(LayoutDirection);

            double dif = 0;
            // Near and Far shift the row by half the layout rectangle's secondary size to one side
            // or the other and fix the direction to Right or Left; Center keeps the row on the
            // axis and faces the inverted layout direction.
            switch (OrgChartElement.Positioning)
            {
                case OrgChartPositioning.Center:
                    dif = 0;
                    dir = OrgChartDirectionHelper.GetInvertDirection(LayoutDirection);
                    break;
                case OrgChartPositioning.Near:
                    Vector2D size = Rect.Size;
                    dif = -size[SecondDirection] / 2;
                    dir = OrgChartLayoutDirection.Right;
                    break;
                case OrgChartPositioning.Far:
                    Vector2D size1 = Rect.Size;
                    dif = size1[SecondDirection] / 2;
                    dir = OrgChartLayoutDirection.Left;
                    break;
            }

            // Reads Data[0], so at least one child is required; the first point lies half of that
            // child's main-direction size past the anchor.
            Vector2D point = this.Anchor + new Vector2D(PrimeDirection, PrimeSign * this.Data[0].Size[PrimeDirection] / 2, (dif * SecondSign));
            for (int i = 0; i < this.N; i++)
            {
                SetLayoutPosition(Data[i], point, dir);
                // Each step is half the current size, plus the spacing, plus half the next size;
                // e.g. sizes 20 and 30 with spacing 10 give 10 + 10 + 15 = 35.
                if (i < N - 1)
                    point = point + new Vector2D(PrimeDirection,
                                                 PrimeSign * (this.Data[i].Size[PrimeDirection] / 2 + this.Spacing[PrimeDirection] + this.Data[i + 1].Size[PrimeDirection] / 2), 0);
            }
        }

        public override void Sort(List<INode> children)
        {
            this.LayoutSortMainDirection(children);
        }
    }
}
