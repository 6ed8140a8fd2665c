using System;
using System.Collections.Generic;
using System.Linq;
using Belrelio;

namespace Belrelio.Drawing.Connections
{
    /// <summary>
    /// Легкий доступ к layout
    /// </summary>
    public static class GraphLayoutEngine
    {
        /// <summary>
        /// The algorithm instances are shared statics, so every call goes through the same object;
        /// an algorithm that keeps per-run state in fields must not be run from two threads at
        /// once.
        /// </summary>
        private static readonly RadialGraphLayoutAlgo radial = new RadialGraphLayoutAlgo();
        private static readonly SpringGraphLayoutAlgo spring = new SpringGraphLayoutAlgo();
        private static readonly ShuffleGraphLayoutAlgo shuffle = new ShuffleGraphLayoutAlgo();
        private static readonly SoftHierarchyGraphLayoutAlgo softHierarchy = new SoftHierarchyGraphLayoutAlgo();
        private static readonly HardHierarchyGraphLayoutAlgo hardHierarchy = new HardHierarchyGraphLayoutAlgo();
        private static readonly AlignmentGraphLayoutAlgo alignment = new AlignmentGraphLayoutAlgo();
        private static readonly CompactTreeGraphLayoutAlgo compactTree = new CompactTreeGraphLayoutAlgo();
        private static readonly DistributeGraphLayoutAlgo distribute = new DistributeGraphLayoutAlgo();
        private static readonly CellGraphLayoutAlgo cell = new CellGraphLayoutAlgo();

        private static void Layout(IEnumerable<IDrawingElement> shapes, IContainer container, IGraphLayoutAlgo algo, GraphLayoutAlgoArgs args = null)
        {
            // Count() enumerates the sequence once here and Graph enumerates it again, so a lazy
            // sequence is walked at least twice and must yield the same shapes each time.
            if (shapes == null || shapes.Count() == 0)
                return;

            // The algorithm moves vertices of this graph only; nothing reaches the shapes until
            // Apply copies the result back through the container.
            Graph graph = new Graph(shapes);
            algo.Layout(graph, args);
            graph.Apply(shapes, container);
        }

        /// <summary>
        /// Выразить компоновку системы в радиальном отображении
        /// </summary>
        /// <param name="shapes"></param>
        public static void RadialLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, radial);
        }

        /// <summary>
        /// Выразить компоновку системы в растягивающем отображении
        /// </summary>
        /// <param name="shapes"></param>
        public static void SpringLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, spring);
        }

        /// <summary>
        /// Выразить компоновку относительно её перетасовки
        /// </summary>
        /// <param name="shapes"></param>
        public static void ShuffleLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, shuffle);
        }

        /// <summary>
        /// Выразить компоновку в иерархическом мягком отображении
        /// </summary>
        /// <param name="shapes"></param>
        public static void SoftHierarchyLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, softHierarchy);
        }

        /// <summary>
        /// Выразить компоновку в иерархическом жестком отображении
        /// </summary>
        /// <param name="shapes"></param>
        public static void HardHierarchyLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, hardHierarchy);
        }

        /// <summary>
        /// Выразить компоновку в выравнивающем отображении
        /// </summary>
        /// <param name="shapes"></param>
        public static void AlignmentLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, alignment);
        }

        /// <summary>
        /// Выразить компоновку в составном дереве (древесная компоновка)
        /// </summary>
        /// <param name="shapes"></param>
        public static void CompactTreeLayout(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, compactTree);
        }

        /// <summary>
        /// Выразить компоновку в горизонтальной ячейке
        /// </summary>
        /// <param name="shapes"></param>
        public static void HorizontalCellLayout(IEnumerable<IDrawingElement> shapes, IContainer container, int size)
        {
            // The 20 by 20 vector is the fixed spacing passed to the cell layout; size is passed
            // through unchanged.
            Layout(shapes, container, cell, new CellGraphLayoutAlgoArgs(Direction.Horizontal, 
                new Vector2D(20, 20), size));
        }

        /// <summary>
        /// Выразить компоновку в вертикальной ячейке
        /// </summary>
        /// <param name="shapes"></param>
        public static void VerticalCellLayout(IEnumerable<IDrawingElement> shapes, IContainer container, int size)
        {
            Layout(shapes, container, cell, new CellGraphLayoutAlgoArgs(Direction.Vertical, 
                new Vector2D(20, 20), size));
        }

        private static Vector2D GetCenterPoint(IEnumerable<IDrawingElement> shapes)
        {
            if (shapes == null)
                return Vector2D.Empty;

            Vector2D center = Vector2D.Empty;
            int n = 0;

            foreach (IDrawingElement shape in shapes)
            {
                // This averages the bounding-box centres, one per shape, not the centre of the
                // union box, so a large shape weighs no more than a small one.
                center += shape.GetBoundingBox().Center;
                n++;
            }

            // Math.Max guards an empty sequence: with n = 0 the result is Empty / 1 rather than a
            // division by zero.
            return center / Math.Max(n, 1);
        }

        /// <summary>
        /// Трансформировать фигуры к сечению и сдвинуть всю группу так, чтобы она
        /// была внутри этого сечения и размещалась в его левом верхнем углу.
        /// </summary>
        /// <param name="shapes"></param>
        public static void FitToPageTransform(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            if (shapes == null)
                return;

            // Shapes implementing ISupportConnectionLayout are left out of the box, so connectors
            // do not decide where the group lands, though they are still moved below.
            Rectangle2D rect = Rectangle2D.UnionAll(from shape in shapes
                                                    where !(shape is ISupportConnectionLayout)
                                                    select shape.GetBoundingBox());

            // Example: if the union box starts at (120, 75), delta is (-100, -55) and the top-left
            // corner of the group lands at (20, 20).
            Vector2D delta = new Vector2D(20, 20) - rect.Location;

            foreach (IDrawingElement shape in shapes)
            {
                // Shapes the container has no ITransformer for are skipped silently and stay where
                // they are.
                ITransformer trans = container.Resolve<ITransformer>(shape);
                if (trans != null)
                    trans.Move(delta);
            }
        }

        public static void RotateTransform(IEnumerable<IDrawingElement> shapes, IContainer container, double rotation)
        {
            if (shapes == null)
                return;

            // The centre is computed once, before any shape moves, so every shape turns about the
            // same point.
            Vector2D center = GetCenterPoint(shapes);

            foreach (IDrawingElement shape in shapes)
            {
                ITransformer trans = container.Resolve<ITransformer>(shape);
                if (trans != null)
                    trans.Rotate(center, GeometryUtilities.ConvertToRadians(rotation));
            }
        }

        public static void HorizontalFlipTransform(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            if (shapes == null)
                return;

            Vector2D center = GetCenterPoint(shapes);

            // The product is read left to right: translate the centre to the origin, mirror X,
            // translate back; changing the order mirrors about the origin instead.
            AffineTransform tm = AffineTransform.CreateTranslateTransform(-center) // перемещаем группу со всеми фигурами
                      * AffineTransform.CreateScaleTransform(new Vector2D(-1, 1))  // отражение по горизонтали лакальных координат
                      * AffineTransform.CreateTranslateTransform(center); // перемещаем группу обратно

            foreach (IDrawingElement shape in shapes)
            {
                ITransformer trans = container.Resolve<ITransformer>(shape);
                if (trans != null)
                    trans.ApplyAffineTransform(tm);
            }
        }

        public static void VerticalFlipTransform(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            if (shapes == null)
                return;

            Vector2D center = GetCenterPoint(shapes);
            // The frame (centre, centre + X, centre + Y) is mapped onto (centre, centre + X,
            // centre - Y), which keeps X and negates Y about the centre.
            Vector2D pt1 = center + new Vector2D(1, 0);
            Vector2D pt2 = center + new Vector2D(0, 1);
            Vector2D pt3 = center + new Vector2D(0, -1);

            AffineTransform tm = AffineTransform.CreateByPoints(
                center, pt1, pt2, // матрица перехода
                center, pt1, pt3); // единичная матрица с отражением по вертикали

            foreach (IDrawingElement shape in shapes)
            {
                ITransformer trans = container.Resolve<ITransformer>(shape);
                if (trans != null)
                    trans.ApplyAffineTransform(tm);
            }
        }

        /// <summary>
        /// Горизонтально выровнять фигуры по левой границе
        /// </summary>
        /// <param name="shapes"></param>
        public static void HorizontalLeftDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalLeft));
        }

        /// <summary>
        /// Горизонтально выровнять фигуры по правой границе
        /// </summary>
        /// <param name="shapes"></param>
        public static void HorizontalRightDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalRight));
        }

        /// <summary>
        /// Горизонтально выровнять фигуры по центру
        /// </summary>
        /// <param name="shapes"></param>
        public static void HorizontalCenterDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalCenter));
        }

        /// <summary>
        /// Горизонтально разбить фигуры по зигзагу
        /// </summary>
        /// <param name="shapes"></param>
        public static void HorizontalJagDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.HorizontalJag));
        }

        /// <summary>
        /// Вертикально выровнять фигуры по верхней границе
        /// </summary>
        /// <param name="shapes"></param>
        public static void VerticalTopDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.VerticalTop));
        }

        /// <summary>
        /// Вертикально выровнять фигуры по нижней границе
        /// </summary>
        /// <param name="shapes"></param>
        public static void VerticalBottomDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.VerticalBottom));
        }

        /// <summary>
        /// Вертикально выровнять фигуры по центру
        /// </summary>
        /// <param name="shapes"></param>
        public static void VerticalCenterDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.VerticalCenter));
        }

        /// <summary>
        /// Вертикально разбить фигуры по зигзагу
        /// </summary>
        /// <param name="shapes"></param>
        public static void VerticalJagDistribute(IEnumerable<IDrawingElement> shapes, IContainer container)
        {
            Layout(shapes, container, distribute, new DistributeGraphLayoutAlgoArgs(DistributeGraphLayoutKind.VerticalJag));
        }
    }
}
