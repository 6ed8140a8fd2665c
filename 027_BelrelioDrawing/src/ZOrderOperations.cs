/*
 * Changes the stacking order of sibling elements by removing them from their parent's Elements
 * list and inserting them again at a new index, keeping their relative order. Move serves all four
 * public operations. Stepping backwards or forwards skips neighbours that do not overlap the moved
 * shapes, so each step has a visible effect; the other two jump to the back or the front. CanMove
 * reports whether any selected shape is not already packed against the relevant end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrelio.Drawing
{
	public static class ZOrderOperations
	{
		private static void Move(IEnumerable<IDrawingElement> shapes, int shift, bool relativeMode, bool useDisplacementToFront)
		{
			var shapesList = new List<IDrawingElement>(shapes);
			var shapesListBounds = shapesList.Select(shape => shape.GetBoundingBox()).ToList();
			var parent = shapesList[0].Parent;
			// Sorted by current index so the shapes keep their relative order when inserted again.
			shapesList.Sort((s1, s2) => parent.Elements.IndexOf(s1) - parent.Elements.IndexOf(s2));
			var pos = relativeMode ? parent.Elements.IndexOf(shapesList[0]) : 0;
			// For MoveToFront this offset equals the list's length after removal, so the shapes
			// are appended in order.
			var posShift = useDisplacementToFront ? parent.Elements.Count - shapesList.Count : 0;
			for (var i = 0; i < shapesList.Count; i++)
			{
				parent.Elements.Remove(shapesList[i]);
			}

			// Keeps stepping past neighbours that do not overlap any moved shape and stops after
			// passing one that does. E.g. [A,B,C,D,E] moving B forwards, with only D overlapping
			// B: after removal [A,C,D,E] and pos 1, C does not overlap so shift becomes 2. D
			// overlaps, so B is inserted at 3, giving [A,C,D,B,E].
			if (relativeMode && !useDisplacementToFront && shift != 0)
			{
				var sign = Math.Sign(shift);
				var shiftLocal = sign == 1 ? -1 : 0;
				while (ValidIndex(pos + shift + sign, parent.Elements.Count) && ValidIndex(pos + shift + shiftLocal, parent.Elements.Count - 1))
				{
					var element = parent.Elements[pos + shift + shiftLocal];
					if (Cross(element.GetBoundingBox(), shapesListBounds))
					{
						break;
					}
					shift += sign;
				}
			}
			for (var i = 0; i < shapesList.Count; i++)
			{
				parent.Elements.Insert(pos + shift + i + posShift, shapesList[i]);
			}
		}

		private static bool ValidIndex(int index, int upperValue)
		{
			return index >= 0 && index <= upperValue;
		}

		private static bool Cross(Rectangle2D testBounds, IEnumerable<Rectangle2D> boundsList)
		{
			// Overlap means a positive intersection area, so shapes that only touch at an edge do
			// not stop a step.
			return boundsList.Any(bounds => (testBounds & bounds).Square > 0);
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

		private static bool CanMove(IEnumerable<IDrawingElement> shapes, int sort, Func<ICompositeDrawingElement, IDrawingElement, int> conditionIndex)
		{
			var shapesList = new List<IDrawingElement>(shapes);
			if (shapesList.Count == 0)
			{
				return false;
			}
			var parent = shapesList[0].Parent;
			for (var i = 1; i < shapesList.Count; i++)
			{
				if (shapesList[i].Parent != parent)
				{
					return false;
				}
			}
			// Ascending order for backwards and descending for forwards, so the i-th shape is
			// packed against that end when its distance from the end equals i.
			shapesList.Sort((s1, s2) => (parent.Elements.IndexOf(s1) - parent.Elements.IndexOf(s2))*sort);
			for (var i = 0; i < shapesList.Count; i++)
			{
				var index = conditionIndex(parent, shapesList[i]);
				// A distance greater than i means there is a gap to move into; e.g. backwards with
				// indices 0 and 2 gives 2 > 1, so the result is true, while indices 0 and 1 give
				// false.
				if (index > i)
				{
					return true;
				}
			}
			return false;
		}

		public static bool CanMoveBackwards(IEnumerable<IDrawingElement> shapes)
		{
			return CanMove(shapes, 1, (parent, element) => parent.Elements.IndexOf(element));
		}

		public static bool CanMoveForwards(IEnumerable<IDrawingElement> shapes)
		{
			return CanMove(shapes, -1, (parent, element) => parent.Elements.Count - parent.Elements.IndexOf(element) - 1);
		}
	}
}
