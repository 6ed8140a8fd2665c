/*
 * Gives static entry points that run layout algorithms and geometric transforms over a set of
 * drawing elements. Each layout call goes through the private Layout helper: it builds a Graph
 * from the shapes, lets one of nine shared algorithm instances move the graph's vertices, then
 * calls Apply with the shapes and container. Transforms skip the graph. They resolve an
 * ITransformer for each shape from the container and move the group, rotate it, or flip it about
 * the average of the shapes' bounding-box centers. The algorithm instances are static and shared
 * by every caller, so any per-run state they keep in fields is shared as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Belrelio;
using Belrelio.Diagrams;
using Belrelio.Framework;

namespace Belrelio.Drawing.Connections
{
    public static class GraphLayoutEngine
    {
        #region Singletons

        /// <summary>
        /// Each instance is created once and reused by every call. Layout reaches them only through
        /// IGraphLayoutAlgo, so each algorithm checks the args type itself.
        /// </summary>
        static readonly RadialGraphLayoutAlgo radial = new RadialGraphLayoutAlgo();
        static readonly SpringGraphLayoutAlgo spring = new SpringGraphLayoutAlgo();
        static readonly ShuffleGraphLayoutAlgo shuffle = new ShuffleGraphLayoutAlgo();
        static readonly SoftHierarchyGraphLayoutAlgo softHierarchy = new SoftHierarchyGraphLayoutAlgo();
        static readonly HardHierarchyGraphLayoutAlgo hardHierarchy = new HardHierarchyGraphLayoutAlgo();
        static readonly AlignmentGraphLayoutAlgo alignment = new AlignmentGraphLayoutAlgo();
        static readonly CompactTreeGraphLayoutAlgo compactTree = new CompactTreeGraphLayoutAlgo();
        static readonly DistributeGraphLayoutAlgo distribute = new DistributeGraphLayoutAlgo();
        static readonly CellGraphLayoutAlgo cell = new CellGraphLayoutAlgo();

        #endregion

        #region Base methods

        /// <summary>
        /// Null or empty input returns before any Graph is built. shapes is enumerated by Count()
        /// and then handed to both Graph and Apply, so the sequence should yield the same elements
        /// each time it is enumerated.
        /// </summary>
        private static void Layout(IEnumerable<IDrawingElement> shapes, IContainer container, IGraphLayoutAlgo algo, GraphLayoutAlgoArgs args = null)
        {
            if (shapes == null || shapes.Count() == 0)
                return;

            Graph graph = new Graph(shapes);

            // args stays null for the plain layouts. Algorithms built on AbstractGraphLayoutAlgo
            // then fall back to their own GetDefaultArgs.
            algo.Layout(graph, args);

            graph.Apply(shapes, container);
        }

        #endregion
        
        #region Layout

        public static void RadialLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, radial);
        }

        public static void SpringLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, spring);
        }

        public static void ShuffleLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, shuffle);
        }

        public static void SoftHierarchyLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, softHierarchy);
        }

        public static void HardHierarchyLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, hardHierarchy);
        }

        public static void AlignmentLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, alignment);
        }

        public static void CompactTreeLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, compactTree);
        }

        /// <summary>
        /// size is passed through together with a fixed 20 by 20 vector. The horizontal and
        /// vertical cell layouts differ only in the Direction value.
        /// </summary>
        public static void HorizontalCellLayout(IEnumerable<IDrawingElement> shapes, IContainer container, int size)
        {
            Layout(shapes, container, cell, new CellGraphLayoutAlgoArgs(Direction.Horizontal, new Vector2D(20, 20), size));
        }

        public static void VerticalCellLayout(IEnumerable<IDrawingElement> shapes, IContainer container, int size)
        {
            Layout(shapes, container, cell, new CellGraphLayoutAlgoArgs(Direction.Vertical, new Vector2D(20, 20), size));
        }
        #endregion

        #region Transform

        /// <summary>
        /// Averages the bounding-box centers; for example, centers (0,0) and (10,20) give (5,10).
        /// An empty sequence leaves the count at 0, and Math.Max makes the divisor 1, so the result
        /// is Empty and no division by zero occurs.
        /// </summary>
        static Vector2D GetCenterPoint(IEnumerable<IDrawingElement> shapes)
        {
            if (shapes == null)
                return Vector2D.Empty;

            Vector2D center = Vector2D.Empty;
            int номерточка = 0;

            foreach (IDrawingElement shape in shapes)
            {
                center += shape.GetBoundingBox().Center;

                номерточка++;
            }
            return center / Math.Max(номерточка, 1);
        }

        /// <summary>
        /// Moves every shape by one offset, so that the union of the bounding boxes of shapes that
        /// are not ISupportConnectionLayout starts at (20, 20). For example, a union at (120, 50)
        /// gives diff (-100, -30). Connection-layout shapes are left out of the box but still
        /// moved. Shapes with no resolved ITransformer are skipped.
        /// </summary>
        public static void FitToPageTransform(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            if (shapes == null)
                return;

            Rectangle2D boundingBox = Rectangle2D.UnionAll(
                shapes.Where(shape => !(shape is ISupportConnectionLayout))
                .Select(shape => shape.GetBoundingBox()));

            Vector2D diff = new Vector2D(20, 20) - boundingBox.Location;

            foreach (IDrawingElement shape in shapes)
            {
                var transformer = container.Resolve<ITransformer>(shape);
                if (transformer != null)
                    transformer.Move(diff);
            }
        }

        /// <summary>
        /// rotation is given in degrees and converted to radians. Every shape turns about the same
        /// center, so the arrangement rotates as a group instead of each shape turning in place.
        /// </summary>
        public static void RotateTransform(IEnumerable<IDrawingElement> shapes, IContainer container, double rotation)
        {
            if (shapes == null)
                return;

            Vector2D center = GetCenterPoint(shapes);

            foreach (IDrawingElement shape in shapes)
            {
                var transformer = container.Resolve<ITransformer>(shape);
                if (transformer != null)
                    transformer.Rotate(center, GeometryUtilities.ConvertToRadians(rotation));
            }
        }

        /// <summary>
        /// The three point pairs keep center and center+(0,1) fixed and send center+(1,0) to
        /// center+(-1,0). This mirrors x about the vertical line through the center; for example,
        /// with center (10,0), the point (12,5) goes to (8,5).
        /// </summary>
        public static void HorizontalFlipTransform(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            if (shapes == null)
                return;

            Vector2D center = GetCenterPoint(shapes);

            Vector2D to1 = center + new Vector2D(0, 1);

            Vector2D to2p = center + new Vector2D(1, 0);
            Vector2D to3p = center + new Vector2D(-1, 0);

            AffineTransform affine = AffineTransform.CreateByPoints(center, to1, to2p,
                                                               center, to1, to3p);

            foreach (IDrawingElement shape in shapes)
            {
                var transformer = container.Resolve<ITransformer>(shape);
                if (transformer != null)
                    transformer.ApplyAffineTransform(affine);
            }
        }

        /// <summary>
        /// This keeps center and center+(1,0) fixed and sends center+(0,1) to center+(0,-1). It
        /// mirrors y about the horizontal line through the center; for example, with center (0,10),
        /// the point (3,14) goes to (3,6).
        /// </summary>
        public static void VerticalFlipTransform(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            if (shapes == null)
                return;

            Vector2D center = GetCenterPoint(shapes);

            Vector2D to1 = center + new Vector2D(1, 0);

            Vector2D to2p = center + new Vector2D(0, 1);
            Vector2D to3p = center + new Vector2D(0, -1);

            AffineTransform affine = AffineTransform.CreateByPoints(center, to1, to2p,
                                                               center, to1, to3p);

            foreach (IDrawingElement shape in shapes)
            {
                var transformer = container.Resolve<ITransformer>(shape);
                if (transformer != null)
                    transformer.ApplyAffineTransform(affine);
            }
        }

        #endregion

        #region Distribute

        /// <summary>
        /// The eight distribute methods differ only in the DistributeGraphLayoutKind they pass to
        /// the shared distribute algorithm. Null or empty input does nothing, through Layout.
        /// </summary>
        public static void HorizontalLeftDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalLeft));
        }

        public static void HorizontalRightDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalRight));
        }

        public static void HorizontalCenterDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalCenter));
        }

        public static void HorizontalJagDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalJag));
        }

        public static void VerticalTopDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.VerticalTop));
        }

        public static void VerticalBottomDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.VerticalBottom));
        }

        public static void VerticalCenterDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.VerticalCenter));
        }

        public static void VerticalJagDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.VerticalJag));
        }

        #endregion
    }
}
