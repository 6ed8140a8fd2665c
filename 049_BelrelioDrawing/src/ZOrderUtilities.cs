/*
 * Reorders selected shapes within their common parent's element list, whose order is the z-order.
 * Move sorts the selection by current index, removes it, picks an insertion point and reinserts
 * the shapes as one contiguous block in their original relative order. The public move methods
 * choose the mode. The CanMove checks tell whether a backward or forward move would change
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Belrelio;

namespace Belrelio.Drawing
{
    public static class ZOrderUtilities
    {
        /// <summary>
        /// The selection must hold at least one shape, and an empty one throws
        /// ArgumentOutOfRangeException from shapesList[0]. Every shape is looked up in the parent
        /// of the first shape. Bounding boxes are captured before removal for the overlap test.
        /// </summary>
        private static void Move(IEnumerable<IDrawingElement> shapes, int shift, bool relativeMode, bool useDisplacementToFront)
        {
            List<IDrawingElement> shapesList = new List<IDrawingElement>(shapes);
            List<Rectangle2D> shapesBounds = (from shape in shapesList
                                              select shape.GetBoundingBox()).ToList();
            ICompositeDrawingElement parent = shapesList[0].Parent;
            shapesList.Sort((IDrawingElement s1, IDrawingElement s2) => parent.Elements.IndexOf(s1) - parent.Elements.IndexOf(s2));
            // The block is anchored at the lowest current index in relative mode and at 0
            // otherwise.
            int relativeIndex = relativeMode ? parent.Elements.IndexOf(shapesList[0]) : 0;
            // For MoveToFront this is the number of elements left after removal, so the block is
            // inserted at the end.
            int displacement = useDisplacementToFront ? parent.Elements.Count - shapesList.Count : 0;
            {
                for (int i = 0; i < shapesList.Count; i++)
                {
                    parent.Elements.Remove(shapesList[i]);
                }
            }
            // In relative mode the shift keeps growing in the move direction until it passes an
            // element overlapping any moved shape, or hits the list edge. For remaining [X, Y, Z],
            // moving a shape from index 0 with shift 1 goes after X when X overlaps it. Otherwise
            // it moves past Y and so on, ending at the end if none overlaps.
            if (relativeMode && !useDisplacementToFront && shift != 0)
            {
                int moveSign = Math.Sign(shift);
                for (int edgeTest = moveSign == 1 ? -1 : 0; IsValidIndex(relativeIndex + shift + moveSign, parent.Elements.Count) && IsValidIndex(relativeIndex + shift + edgeTest, parent.Elements.Count - 1); shift += moveSign)
                {
                    if (AreCross(parent.Elements[relativeIndex + shift + edgeTest].GetBoundingBox(), shapesBounds))
                    {
                        break;
                    }
                }
            }
            int start = MathUtilities.Clamp(relativeIndex + shift + displacement, 0, parent.Elements.Count);
            {
                for (int j = 0; j < shapesList.Count; j++)
                {
                    parent.Elements.Insert(start + j, shapesList[j]);
                }
            }
        }
        private static bool IsValidIndex(int index, int upperValue)
        {
            // The upper bound is inclusive.
            return index >= 0 && index<=upperValue;
        }

        private static bool AreCross(Rectangle2D testBounds, IEnumerable<Rectangle2D> boundsList)
        {
            // Only overlap with positive area counts, so rectangles that merely touch do not
            // cross.
            return boundsList.Any((Rectangle2D bounds) => (testBounds & bounds).Square > 0.0);
        }

        public static void MoveBackwards(IEnumerable<IDrawingElement> shapes, int shift = 1)
        {
            Move(shapes, -shift, true, false);
        }

        public static void MoveForwards(IEnumerable<IDrawingElement> shapes, int shift = 1)
        {
            Move(shapes, shift, true, false);
        }

        public static void PutToBack(IEnumerable<IDrawingElement> shapes)
        {
            Move(shapes, 0, false, false);
        }

        public static void MoveToFront(IEnumerable<IDrawingElement> shapes)
        {
            Move(shapes, 0, false, true);
        }

        /// <summary>
        /// False for an empty selection or shapes with different parents. The shapes are sorted by
        /// index, ascending when sort is 1 and descending when it is -1. Any shape whose distance
        /// from the target end exceeds its rank means there is a gap to close. For backwards,
        /// indices 0, 1 and 3 give true because 3 &gt; 2, while 0 and 1 give false.
        /// </summary>
        private static bool CanMove(IEnumerable<IDrawingElement> shapes, int sort, Func<ICompositeDrawingElement, IDrawingElement, int> conditionIndex)
        {
            var shapesList = new List<IDrawingElement>(shapes);
            if (shapesList.Count == 0)
            {
                return false;
            }
            var parent = shapesList[0].Parent;
            for (int index2 = 1; index2 < shapesList.Count; index2++)
            {
                if (shapesList[index2].Parent != parent)
                {
                    return false;
                }
            }
            shapesList.Sort((IDrawingElement s1, IDrawingElement s2) => (parent.Elements.IndexOf(s1) - parent.Elements.IndexOf(s2)) * sort);
            for (int number = 0; number < shapesList.Count; number++)
            {
                if (conditionIndex(parent, shapesList[number]) > number)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool CanMoveBackwards(IEnumerable<IDrawingElement> shapes)
        {
            return CanMove(shapes, 1, (ICompositeDrawingElement parent, IDrawingElement element) => parent.Elements.IndexOf(element));
        }

        public static bool CanMoveForwards(IEnumerable<IDrawingElement> shapes)
        {
            // The distance is counted from the front end of the list.
            return CanMove(shapes, -1, (ICompositeDrawingElement parent, IDrawingElement element) => parent.Elements.Count - parent.Elements.IndexOf(element) - 1);
        }
    }
}
