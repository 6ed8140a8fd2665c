/*
 * Builds the drag handles for a chevron group. The handles move the boundary between each part and
 * the clearance gap that follows it. Generate walks the group's parts in order. For each part that
 * has a successor it adds a handle at the part's own arrow end. It adds a second handle on the
 * next part's leading arrow edge when that next element is also a chevron part. The setters turn
 * the dragged distance along ChevronDirection into a change of Portion. They move that change into
 * or out of ClearancePortion, and for the next part into RelativeOffset as well.
 */
using Belrelio.Diagrams.FlowCharts; using Belrelio;
using System;
using System.Collections.Generic;
using Belrelio.Drawing;
using Belrelio.Diagrams;

namespace Belrelio.Diagrams.FlowCharts
{
	public class ChevronGroupAdornerGroup : GeneratedAdorner
	{
		public ChevronGroupAdornerGroup(IContainer container, IDrawingElement element)
			: base(container, element,
			 "Size,Location,Rotation,Elements,ArrowDisplacement,CornerRadius,ChevronGroupKind,ChevronDirection")
		{
			// The `as` cast stores the element only when it is a ChevronGroup; otherwise the
			// property is null.
			Chevrons = element as ChevronGroup;
		}
		
		
		
		public ChevronGroup Chevrons { get; set; }
		
		public override IList<Adorner> Generate()
        {
			List<Adorner> result = new List<Adorner>();
			
			for (int i = 0; i < Chevrons.Elements.Count; i++) {
				CompositeBlockPartBase item = Chevrons.Elements[i];
				// The last element is skipped because it has no following part; a following
				// element that is not a ChevronGroupPart gets no second handle.
				if (item is ChevronGroupPart && i != Chevrons.Elements.Count - 1) {
					var part = (ChevronGroupPart)item;
					CompositeBlockPartBase item2 = Chevrons.Elements[i + 1];
					var part2 = item2 as ChevronGroupPart;
					result.Add(new Drawing.PointAdorner(Container, part,
						() => GetClearanceControlPoint(part),
						(value) => SetClearanceControlPoint(part, value),
						"Portion,ClearancePortion",
						false, PointAdornerStyle.Delta, InvalidateMode.None
						));
					
					if (part2 != null)
						result.Add(new Drawing.PointAdorner(Container, part2,
							() => GetClearance2ControlPoint(part, part2),
							(value) => SetClearance2ControlPoint(part, part2, value),
							"Portion,ClearancePortion",
							false, PointAdornerStyle.Delta, InvalidateMode.None
							));
				}
			}
			return result;
        }
		
		private Vector2D GetLeftArrowControlPoint(ChevronGroupPart element)
		{
			Chevrons.OffsetRecalc();
			var textBounds = element.TextBounds;
			return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? textBounds.LeftCenter : textBounds.TopCenter);
		}
		private void SetLeftArrowControlPoint(ChevronGroupPart element, Vector2D value)
		{
			Chevrons.OffsetRecalc();
			var rectangleBounds = element.InnerBounds;
			element.AbsoluteArrowDisplacement = Math.Abs((Chevrons.ToInternalCoords(value)
				 - rectangleBounds.TopLeft)[Chevrons.ChevronDirection]);
		}
		
		private Vector2D GetRightArrowControlPoint(ChevronGroupPart element)
		{
			Chevrons.OffsetRecalc();
			var textBounds = element.TextBounds;
			return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? textBounds.RightCenter : textBounds.BottomCenter);
		}
		private void SetRightArrowControlPoint(ChevronGroupPart element, Vector2D value)
		{
			Chevrons.OffsetRecalc();
			var rectangleBounds = element.InnerBounds;
			element.AbsoluteArrowDisplacement = Math.Abs((Chevrons.ToInternalCoords(value)
				 - rectangleBounds.BottomRight)[Chevrons.ChevronDirection]);
		}

		
		private Vector2D GetClearanceControlPoint(ChevronGroupPart element)
		{
			var arrowBounds = element.ArrowBounds;
			// A horizontal group uses the arrow's top-right corner and a vertical group uses its
			// bottom-right corner.
			return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ?
				arrowBounds.TopRight : arrowBounds.BottomRight);
			
		}
		private void SetClearanceControlPoint(ChevronGroupPart element, Vector2D value)
		{
			var rectangleBounds = element.InnerBounds;
			var arrowBounds = element.ArrowBounds;
			
			// a and b are the start and end of the part's rectangle along the group direction.
			double a = rectangleBounds.TopLeft[Chevrons.ChevronDirection];
			double b = rectangleBounds.BottomRight[Chevrons.ChevronDirection];
			// (b - a) / Portion is the length of one unit of portion, so max is the part's end
			// plus the current clearance length.
			double max = b + ((b - a) / element.Portion) * element.ClearancePortion;
			
			// Shifts the dragged point from the arrow corner back to the rectangle's end, so t is
			// a new end position for the rectangle.
			double t = (Chevrons.ToInternalCoords(value) + rectangleBounds.BottomRight
				 - arrowBounds.BottomRight)[Chevrons.ChevronDirection];

			// The lower bound leaves the part at least 0.01 long, and the upper bound lets it
			// absorb the whole clearance but no more.
			var dT = MathUtilities.Clamp(t - b, a - b + 0.01, max - b);
			
			double dPortion = dT / (b - a) * element.Portion;
			// Portion + ClearancePortion stays constant. With a = 0, b = 100, Portion 0.5,
			// ClearancePortion 0.1 and t = 110: dT is 10 and dPortion is 0.05. ClearancePortion
			// becomes 0.05 and Portion becomes 0.55.
			element.ClearancePortion -= dPortion;
			element.Portion += dPortion;
		}
		private Vector2D GetClearance2ControlPoint(ChevronGroupPart element, ChevronGroupPart element2)
		{
			var arrowBounds = element2.ArrowBounds;
			
			// The next part's leading corner: top-left for a horizontal group and top-right for a
			// vertical one.
			return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ?
				arrowBounds.TopLeft : arrowBounds.TopRight);
		}
		private void SetClearance2ControlPoint(ChevronGroupPart element, ChevronGroupPart element2, Vector2D value)
		{
			// Offsets are recalculated before any bounds are read, and again after the portions
			// change.
			Chevrons.OffsetRecalc();
			var rectangleBounds = element.InnerBounds;
			var rectangleBounds2 = element2.InnerBounds;
			var arrowBounds = element2.ArrowBounds;

			// a is the previous part's end, and b and c are the next part's start and end.
			double a = rectangleBounds.BottomRight[Chevrons.ChevronDirection];
			double b = rectangleBounds2.TopLeft[Chevrons.ChevronDirection];
			double c = rectangleBounds2.BottomRight[Chevrons.ChevronDirection];

			double t = (Chevrons.ToInternalCoords(value) - arrowBounds.TopLeft
				 + rectangleBounds2.TopLeft)[Chevrons.ChevronDirection];

			// The next part's start can move back as far as the previous part's end, which uses up
			// the gap. It can move forward only until 0.01 of that part remains.
			var dT = MathUtilities.Clamp(t - b, a - b, c - b - 0.01);

			double dPortion2 = dT / (c - b) * element2.Portion;
			// With a = 100, b = 120, c = 220, Portion 0.5 and t = 110: dT is -10 and dPortion2 is
			// -0.05. The next part grows to 0.55 and its RelativeOffset rises by 0.05. The
			// previous part's ClearancePortion drops by 0.05.
			element2.RelativeOffset -= dPortion2;
			element.ClearancePortion += dPortion2;
			element2.Portion -= dPortion2;
			
			Chevrons.OffsetRecalc();
		}
	}
}
