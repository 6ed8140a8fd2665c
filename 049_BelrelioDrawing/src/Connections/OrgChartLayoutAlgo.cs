/*
 * Places the direct children of one org-chart node around that node. Prepare must run first. It
 * reads the node's layout settings and derives the primary and secondary axes with their signs. It
 * lets the subclass sort the children, then measures each child's whole visible subtree. Last, it
 * computes an anchor point beyond the node's side in the layout direction. Layout then moves each
 * child's subtree through its transformer so that a chosen side point of the subtree box lands on
 * a computed pivot. The custom variant moves nothing. The ladder variant places the middle child
 * at the anchor and the others alternately on either side.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Rect is updated after each move, so later placements read a child's new position.
    /// </summary>
    class OrgChartLayoutData
    {

        public Rectangle2D Rect { get; set; }

        public ITransformer Transformer { get; set; }

        public Vector2D Size => Rect.Size;

        public OrgChartLayoutData(Rectangle2D rect, ITransformer transformer)
        {
            this.Rect = rect;
            this.Transformer = transformer;
        }
    }

    abstract class OrgChartLayoutAlgo
    {
        #region fields and properties
        protected int N { get; set; }
        /// <summary>
        /// Indexed in the order the children had after Sort.
        /// </summary>
        protected OrgChartLayoutData[] Data { get; set; } = null!;
        protected Vector2D Anchor { get; set; }
        protected Direction PrimeDirection { get; set; }
        protected Direction SecondDirection { get; set; }
        protected int PrimeSign { get; set; }
        protected int SecondSign { get; set; }
        protected OrgChartLayoutDirection LayoutDirection { get; set; }
        protected OrgChartLayoutDirection InvertLayoutDirection { get; set; }
        protected IOrgChartProperties OrgChartElement { get; set; } = null!;
        protected Vector2D Spacing { get; set; }
        protected Rectangle2D Rect { get; set; }
        /// <summary>
        /// Component-wise sum of all child subtree sizes.
        /// </summary>
        protected Vector2D Sum { get; set; }
        #endregion

        #region methods
        public void Prepare(INode element, IContainer container, HashSet<object>? visited)
        {
            if (visited == null)
            {
                visited = new HashSet<object>();
            }

            var children = OrgChartHelper.GetChildren(element);
            N = children.Count;

            OrgChartElement = container.Resolve<IOrgChartProperties>(element);
            Rect = element.GetBoundingBox();

            LayoutDirection = OrgChartElement.LayoutDirection;
            InvertLayoutDirection = OrgChartDirectionHelper.GetInvertDirection(LayoutDirection);

            PrimeDirection = OrgChartDirectionHelper.GetStandartDirection(LayoutDirection);
            SecondDirection = Vector2D.PerpendicularDirection(PrimeDirection);

            PrimeSign = OrgChartDirectionHelper.GetDirectionSign(LayoutDirection);
            SecondSign = OrgChartDirectionHelper.GetDirectionSign(OrgChartDirectionHelper.GetRotateDirection(LayoutDirection));

            Sort(children);
            Data = new OrgChartLayoutData[N];
            Sum = Vector2D.Empty;

            // Each child gets its own copy of the caller's visited set, so a bounding-box walk
            // doesn't see nodes marked during a sibling's walk.
            for (int i = 0; i < children.Count; i++)
            {
                var nonCircularVisited = new HashSet<object>();
                foreach (object node in visited)
                {
                    nonCircularVisited.Add(node);
                }

                var rect = OrgChartHelper.GetTreeBoundingBox(container, children[i], nonCircularVisited);

                Data[i] = new OrgChartLayoutData(rect, OrgChartHelper.GetTransformer(container, children[i]));
                Sum += rect.Size;
            }

            Spacing = new Vector2D(OrgChartElement.HorizontalBetweenChildren, OrgChartElement.VerticalBetweenChildren);
            // Must come after Spacing is set, because GetAnchor scales StartJag by Spacing.
            Anchor = GetAnchor(LayoutDirection, PrimeDirection, PrimeSign, SecondDirection, SecondSign);
        }


        public abstract void Layout();

        public abstract void Sort(List<INode> children);


        /// <summary>
        /// Starts from the middle of the parent box's side in the layout direction. It adds
        /// VerticalFromParent along the given axis, then a StartJag offset scaled by Spacing on
        /// both axes, with each part given the matching sign.
        /// </summary>
        protected Vector2D GetAnchor(
            OrgChartLayoutDirection layoutDirection,    
            Direction direction,
            int sign,
            Direction direction2,
            int sign2
        )
        {
            return OrgChartDirectionHelper.GetPointOnBounds(Rect, layoutDirection)
                 + new Vector2D(direction, sign * OrgChartElement.VerticalFromParent, 0)
                 + new Vector2D(direction, sign * this.OrgChartElement.StartJag[direction] * Spacing[direction], sign2 * OrgChartElement.StartJag[direction2] * Spacing[direction2]);
        }

        /// <summary>
        /// Shifts a subtree so the middle of its childPort side lands on the pivot. For example, a
        /// 100x50 box at (0,0) with childPort Top has its side point at (50,0). A pivot of
        /// (200,100) shifts it by (150,100), to location (150,100).
        /// </summary>
        protected void SetLayoutPosition(OrgChartLayoutData data, Vector2D pivotPosition, OrgChartLayoutDirection childPort)
        {
            var p = pivotPosition - OrgChartDirectionHelper.GetPointOnBounds(data.Rect, childPort);
            var r = data.Rect.Location + p;
            data.Transformer.Move(p);
            data.Rect = new Rectangle2D(r, data.Rect.Size);
        }

        protected void LayoutSortMainDirection(List<INode> children)
        {
            this.LayoutSort(children, PrimeDirection, PrimeSign, SecondDirection, SecondSign);
        }

        protected void LayoutSortSecondDirection(List<INode> children)
        {
            this.LayoutSort(children, SecondDirection, SecondSign, PrimeDirection, PrimeSign);
        }

        protected void LayoutSort(List<INode> children, Direction direction, int sign, Direction direction2, int sign2)
        {
            children.Sort((a, b) => LayoutComparison(a, b, direction, sign, direction2, sign2));
        }

        /// <summary>
        /// Orders by centre on the first axis times its sign, then on the second axis. Hash codes
        /// break the remaining ties.
        /// </summary>
        protected int LayoutComparison(INode a, INode b, Direction direction, int sign, Direction direction2, int sign2)
        {
            var ap = a.GetBoundingBox().Center;
            var bp = b.GetBoundingBox().Center;
            int s = Math.Sign(ap[direction] - bp[direction]) * sign;
            if (s == 0)
            {
                s = Math.Sign(ap[direction2] - bp[direction2]) * sign2;
            }
            if (s == 0)
            {
                s = a.GetHashCode() - b.GetHashCode();
            }
            return s;
        }
        #endregion
    }

    class CustomOrgChartLayoutAlgo : OrgChartLayoutAlgo
    {
        public override void Layout() { }
        public override void Sort(List<INode> children) { }
    }

    class LadderOrgChartLayoutAlgo : OrgChartLayoutAlgo
    {
        /// <summary>
        /// The middle child goes at the anchor. Each later child is positioned against the child
        /// two places earlier in ladder order, or the middle one for the first two. It goes one
        /// Spacing step further along the primary axis from that box's far side and sideways beyond
        /// it. Odd steps go to the negative-sign side and even steps to the positive one, so the
        /// two sides spread out as a staircase.
        /// </summary>
        public override void Layout()
        {
            var oi = GetLadderOrder(N);
            SetLayoutPosition(Data[oi[0]], Anchor, InvertLayoutDirection);
            for (int i = 1; i < N; i++)
            {
                var parentRect = Data[oi[Math.Max(i - 2, 0)]].Rect;
                var turn = (i - 1) % 2;
                switch (turn)
                {
                    case 0:
                        {
                            var x = OrgChartDirectionHelper.GetPointOnBounds(parentRect, LayoutDirection)[PrimeDirection] + PrimeSign * Spacing[PrimeDirection];
                            var y = OrgChartDirectionHelper.GetPointOnBounds(parentRect, LayoutDirection)[SecondDirection] - SecondSign *
                                (parentRect.Size[SecondDirection] / 2 + Spacing[SecondDirection] +
                                Data[oi[i]].Size[SecondDirection] / 2);
                            SetLayoutPosition(Data[oi[i]], new Vector2D(PrimeDirection, x, y), InvertLayoutDirection);
                            break;
                        }
                    case 1:
                        {
                            var x = OrgChartDirectionHelper.GetPointOnBounds(parentRect, LayoutDirection)[PrimeDirection] + PrimeSign * Spacing[PrimeDirection];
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
        /// Middle index first, then alternately one step lower and one step higher. For n = 5 this
        /// gives 2,1,3,0,4, and for n = 4 it gives 2,1,3,0.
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

        /// <summary>
        /// Sorting along the secondary axis makes the middle index the child that sits in the
        /// middle sideways.
        /// </summary>
        public override void Sort(List<INode> children)
        {
            LayoutSortSecondDirection(children);
        }
    }
}
