/*
 * Shared base for org-chart child layouts. Prepare must run first: it reads the parent's children
 * and properties, derives the main and second axes with their signs, lets the subclass Sort the
 * children, measures each child's subtree, and then computes spacing and the anchor. Layout then
 * places each child by moving its transformer so that a point on its bounds lands on a target
 * pivot, working from the cached Data in sorted order.
 */
using System;
using System.Collections.Generic;
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    internal abstract class OrgChartLayoutAlgo
    {
        protected int N { get; set; }
        protected OrgChartLayoutData[] Data { get; set; }
        protected Vector2D Anchor { get; set; }
        protected Direction PrimeDirection { get; set; }
        protected Direction SecondDirection { get; set; }
        protected int PrimeSign { get; set; }
        protected int SecondSign { get; set; }
        protected OrgChartLayoutDirection LayoutDirection { get; set; }
        protected OrgChartLayoutDirection InvertLayoutDirection { get; set; }
        protected IOrgChartProperties OrgChartElement { get; set; }
        protected Vector2D Spacing { get; set; }
        protected Rectangle2D Rect { get; set; }
        protected Vector2D Sum { get; set; }

        public void Prepare(INode element, IContainer container, HashSet<object> visited)
        {
            if (visited == null)
            {
                visited = new HashSet<object>();
            }

            List<INode> children = OrgChartHelper.GetChildren(element);
            N = children.Count;
            OrgChartElement = container.Resolve<IOrgChartProperties>(element);
            Rect = element.GetBoundingBox();
            LayoutDirection = OrgChartElement.LayoutDirection;
            InvertLayoutDirection = OrgChartDirectionHelper.GetInvertDirection(LayoutDirection);

            // Axes and signs are set before Sort, because the subclass sorts compare along them.
            PrimeDirection = OrgChartDirectionHelper.GetStandartDirection(LayoutDirection);
            SecondDirection = Vector2D.PerpendicularDirection(PrimeDirection);
            PrimeSign = OrgChartDirectionHelper.GetDirectionSign(LayoutDirection);
            SecondSign = OrgChartDirectionHelper.GetDirectionSign(OrgChartDirectionHelper.GetRotateDirection(LayoutDirection));

            // Sorting before Data is filled makes Data[i] match the i-th sorted child, which the
            // subclasses' index schemes in Layout rely on.
            Sort(children);

            Data = new OrgChartLayoutData[N];
            Sum = Vector2D.Empty;
            for (int i = 0; i < children.Count; i++)
            {
                // Each child is measured with its own copy of visited, so anything recorded while
                // measuring one subtree stays out of the next one and out of the caller's set.
                HashSet<object> v = new HashSet<object>();
                foreach (object o in visited)
                    v.Add(o);
                Rectangle2D treeBoundingBox = OrgChartHelper.GetTreeBoundingBox(container, children[i], v);
                Data[i] = new OrgChartLayoutData(treeBoundingBox, OrgChartHelper.GetTransformer(container, children[i]));
                Sum += treeBoundingBox.Size;
            }

            Spacing = new Vector2D(OrgChartElement.HorizontalBetweenChildren, OrgChartElement.VerticalBetweenChildren);
            // Anchor needs OrgChartElement, Rect and Spacing, so it is computed last.
            Anchor = GetAnchor(LayoutDirection, PrimeDirection, PrimeSign, SecondDirection, SecondSign);
        }

        public abstract void Layout();

        public abstract void Sort(List<INode> children);

        /// <summary>
        /// Starts from the parent's bounds point on the given side, moves VerticalFromParent
        /// outward along direction, then adds StartJag times spacing on both axes, each scaled by
        /// its own sign.
        /// </summary>
        protected Vector2D GetAnchor(OrgChartLayoutDirection layoutDirection, Direction direction, int sign, Direction direction2, int sign2)
        {
            return OrgChartDirectionHelper.GetPointOnBounds(Rect, layoutDirection) + new Vector2D(direction, sign * OrgChartElement.VerticalFromParent, 0)
                + new Vector2D(direction, sign * OrgChartElement.StartJag[direction] * Spacing[direction],
                    sign2 * OrgChartElement.StartJag[direction2] * Spacing[direction2]);
        }

        protected void SetLayoutPosition(OrgChartLayoutData data, Vector2D pivotPosition, OrgChartLayoutDirection childPort)
        {
            // delta carries the child's bounds point on the childPort side onto pivotPosition; the
            // cached Rect is moved too, so later placements that read it, such as the ladder's
            // previous child, see the new position.
            Vector2D delta = pivotPosition - OrgChartDirectionHelper.GetPointOnBounds(data.Rect, childPort);
            Vector2D newLocation = data.Rect.Location + delta;
            data.Transformer.Move(delta);
            data.Rect = new Rectangle2D(newLocation, data.Rect.Size);
        }

        protected void LayoutSortMainDirection(List<INode> children)
        {
            LayoutSort(children, PrimeDirection, PrimeSign, SecondDirection, SecondSign);
        }

        protected void LayoutSortSecondDirection(List<INode> children)
        {
            LayoutSort(children, SecondDirection, SecondSign, PrimeDirection, PrimeSign);
        }

        protected void LayoutSort(List<INode> children, Direction direction, int sign, Direction direction2, int sign2)
        {
            children.Sort((a, b) => LayoutComparison(a, b, direction, sign, direction2, sign2));
        }

        protected int LayoutComparison(INode a, INode b, Direction direction, int sign, Direction direction2, int sign2)
        {
            Vector2D ca = a.GetBoundingBox().Center;
            Vector2D cb = b.GetBoundingBox().Center;
            // Orders by center along direction, then along direction2, each flipped by its sign,
            // and finally by hash codes so distinct nodes with equal centers still compare
            // unequal.
            int ans = Math.Sign(ca[direction] - cb[direction]) * sign;
            if (ans == 0)
            {
                ans = Math.Sign(ca[direction2] - cb[direction2]) * sign2;
            }

            if (ans == 0)
            {
                ans = a.GetHashCode() - b.GetHashCode();
            }

            return ans;
        }
    }
}
