using Belrelio.Serialization;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    /// <summary>
    /// Provides align operations.
    /// </summary>
    public static class AlignOperations
    {
        /// <summary>
        /// Near position. Describes left or top position.
        /// </summary>
        public const double AlignNear = 0;

        /// <summary>
        /// Center position.
        /// </summary>
        public const double AlignCenter = 0.5;

        /// <summary>
        /// Far position. Describes right or bottom position.
        /// </summary>
        public const double AlignFar = 1;

        /// <summary>
        /// Computes the new top-left corner for each rectangle so that all of them line up inside
        /// their common union along one axis, returning them in input order.
        /// </summary>
        private static IList<Vector2D> Align(IEnumerable<Rectangle2D> rectangles, Direction direction, double position)
        {
            List<Vector2D> result = new List<Vector2D>();

            // The rectangles are enumerated twice, here and in the loop, so the sequence has to
            // yield the same items both times.
            Rectangle2D common = Rectangle2D.UnionAll(rectangles);

            foreach (Rectangle2D rect in rectangles)
            {
                Vector2D lt = rect.Location;
                // Only the chosen axis changes. With union left 0, width 100, rectangle width 20
                // and position 0.5, the new left is 0 + 50 - 10 = 40, so the centers coincide.
                lt[direction] = common.Location[direction] +
                    common.Size[direction] * position -
                    rect.Size[direction] * position;
                result.Add(lt);
            }

            return result;
        }

        /// <summary>
        /// Align shapes by direction and position.
        /// </summary>
        /// <param name="shapes">Shapes to align.</param>
        /// <param name="direction">Direction.</param>
        /// <param name="position">Position.</param>
        /// <param name="container">Container to get services.</param>
        public static void Align(IEnumerable<IDrawingElement> shapes, Direction direction, double position, IContainer container)
        {
            // The transformers and rectangles are filled in the same order, so index i in each
            // list, and in the aligned result, refers to the same shape.
            List<ITransformer> transformers = new List<ITransformer>();
            List<Rectangle2D> rectangles = new List<Rectangle2D>();

            foreach(IDrawingElement drawingElement in shapes)
            {
                ITransformer transformService = container.Resolve<ITransformer>(drawingElement);
                transformers.Add(transformService);
                rectangles.Add(transformService.GetLogicalBounds().GetBoundingBox());
            }

            var rect = Align(rectangles, direction, position);
            // Each shape is moved by the offset from its current bounding-box corner to the
            // aligned corner, instead of having its bounds set, so rotated shapes keep their
            // rotation.
            for (int i = 0; i < transformers.Count; ++i)
                transformers[i].Move(rect[i] - rectangles[i].Location);
        }

        /// <summary>
        /// Resize all shapes to the same size.
        /// </summary>
        /// <param name="shapes">Shapes.</param>
        /// <param name="applyToWidth">Apply to width?</param>
        /// <param name="applyToHeight">Apply to height?</param>
        /// <param name="container">Container.</param>
        public static void MakeSameSize(IEnumerable<IDrawingElement> shapes, bool applyToWidth, bool applyToHeight, IContainer container)
        {
            // The first shape in the sequence is the size reference and is never resized. With no
            // shapes, or only one, nothing changes.
            Vector2D firstSize = new Vector2D();
            bool firstElement = true;
            foreach (IDrawingElement drawingElement in shapes)
            {
                ITransformer transformService = container.Resolve<ITransformer>(drawingElement);
                if (firstElement)
                {
                    firstSize = transformService.GetLogicalBounds().Size;
                    firstElement = false;
                }
                else
                {
                    LogicalBounds bounds = transformService.GetLogicalBounds();
                    // An axis whose flag is off keeps the shape's own size, so passing false for
                    // both flags leaves every shape unchanged.
                    bounds.Size = new Vector2D(applyToWidth ? firstSize.X : bounds.Size.X, applyToHeight ? firstSize.Y : bounds.Size.Y);
                    transformService.SetLogicalBounds(bounds);
                }
            }
        }
    }
}
