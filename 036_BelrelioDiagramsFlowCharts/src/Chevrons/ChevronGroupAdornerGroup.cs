/*
 * Builds drag handles for a ChevronGroup and turns handle drags into changes to the parts' sizes.
 * Generate walks Elements and creates PointAdorners whose getter and setter delegates call the
 * private methods below. Each setter converts the dragged point into the group's internal
 * coordinates and moves portion between a part and a clearance gap. Every coordinate is read along
 * ChevronDirection by indexing vectors with it. Several methods call OffsetRecalc before they read
 * bounds.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Drawing;
using Belrelio.Drawing.Connections;

namespace Belrelio.Diagrams.FlowCharts.Chevrons
	{
	public class ChevronGroupAdornerGroup : GeneratedAdorner
		{
		/// <summary>
		/// The base receives a comma-separated list of ChevronGroup property names built with
		/// nameof, so a renamed property stays in step with this list.
		/// </summary>
		public ChevronGroupAdornerGroup(IContainer container, IDrawingElement element)
			: base(container, element, nameof(ChevronGroup.Size) + "," +
								  nameof(ChevronGroup.Location) + "," +
								  nameof(ChevronGroup.Rotation) + "," +
								  nameof(ChevronGroup.Elements) + "," +
								  nameof(ChevronGroup.ArrowDisplacement) + "," +
								  nameof(ChevronGroup.CornerRadius) + "," +
								  nameof(ChevronGroup.ChevronGroupKind) + "," +
								  nameof(ChevronGroup.ChevronDirection))
			{
			// The as-cast leaves Chevrons null unless the element is a ChevronGroup, and Generate
			// requires it to be one.
			Chevrons = element as ChevronGroup;
			}

		public ChevronGroup Chevrons
			{
			get;
			set;
			}

		public override IList<Adorner> Generate()
			{
			List<Adorner> adorners = new List<Adorner>();
			for (int index = 0; index < Chevrons.Elements.Count; index++)
				{
				CompositeBlockPartBase element = Chevrons.Elements[index];
				ChevronGroupPart part = element as ChevronGroupPart;
				// The second handle is added only when the next element is a ChevronGroupPart.
				if (part != null && index != Chevrons.Elements.Count - 1)
					{
					CompositeBlockPartBase element2 = Chevrons.Elements[index + 1];
					ChevronGroupPart part2 = element2 as ChevronGroupPart;
					// The first handle sits on the part and trades size with its own clearance.
					// The second handle sits on the following part and moves the boundary between
					// that clearance and the next part.
					adorners.Add(new PointAdorner(Container, part, () => GetClearanceControlPoint(part), value => SetClearanceControlPoint(part, value), "Portion,ClearancePortion", false, PointAdornerStyle.Force, InvalidateMode.ObjectInvalidate));
					if (part2 != null)
						adorners.Add(new PointAdorner(Container, part2, () => GetClearance2ControlPoint(part, part2), value => SetClearance2ControlPoint(part, part2, value), "Portion,ClearancePortion", false, PointAdornerStyle.Force, InvalidateMode.ObjectInvalidate));
					}
				}
			return adorners;
			}

		/// <summary>
		/// The handle sits at the text bounds' leading edge: the left centre when horizontal, the
		/// top centre otherwise.
		/// </summary>
		Vector2D GetLeftArrowControlPoint(ChevronGroupPart element)
			{
			Chevrons.OffsetRecalc();
			Rectangle2D textBounds = element.TextBounds;
			return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? textBounds.LeftCenter : textBounds.TopCenter);
			}

		/// <summary>
		/// The displacement is the absolute distance along the axis from the inner bounds' start to
		/// the dragged point, so dragging past the start still gives a positive value.
		/// </summary>
		void SetLeftArrowControlPoint(ChevronGroupPart element, Vector2D value)
			{
			Chevrons.OffsetRecalc();
			Rectangle2D rect = element.InnerBounds;
			element.AbsoluteArrowDisplacement = Math.Abs(Chevrons.ToInternalCoords(value)[Chevrons.ChevronDirection] - rect.TopLeft[Chevrons.ChevronDirection]);
			}

		Vector2D GetRightArrowControlPoint(ChevronGroupPart element)
			{
			Chevrons.OffsetRecalc();
			Rectangle2D textBounds = element.TextBounds;
			return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? textBounds.RightCenter : textBounds.BottomCenter);
			}

		/// <summary>
		/// This is the same as the left setter, but it measures from the inner bounds' end.
		/// </summary>
		void SetRightArrowControlPoint(ChevronGroupPart element, Vector2D value)
			{
			Chevrons.OffsetRecalc();
			Rectangle2D rect = element.InnerBounds;
			element.AbsoluteArrowDisplacement = Math.Abs(Chevrons.ToInternalCoords(value)[Chevrons.ChevronDirection] - rect.BottomRight[Chevrons.ChevronDirection]);
			}

		Vector2D GetClearanceControlPoint(ChevronGroupPart element)
			{
			Rectangle2D arrowBounds = element.ArrowBounds;
			return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? arrowBounds.TopRight : arrowBounds.BottomRight);
			}

		void SetClearanceControlPoint(ChevronGroupPart element, Vector2D value)
			{
			Rectangle2D rect = element.InnerBounds;
			Rectangle2D arrowBounds = element.ArrowBounds;
			double t0 = rect.TopLeft[Chevrons.ChevronDirection];
			double d1 = rect.BottomRight[Chevrons.ChevronDirection];
			// t1 is the far end of the clearance gap. The length per unit of Portion is scaled by
			// ClearancePortion. For example, with t0=0, d1=100, Portion=2 and
			// ClearancePortion=0.5, t1 = 100 + 50*0.5 = 125.
			double t1 = d1 + (d1 - t0) / element.Portion * element.ClearancePortion;

			// This shifts the point from the arrow-bounds corner, where the getter shows the
			// handle, onto the inner bounds' end.
			double x1 = (Chevrons.ToInternalCoords(value) + rect.BottomRight - arrowBounds.BottomRight)[Chevrons.ChevronDirection];
			// The offset from the current end is limited so the part keeps at least 0.01 of length
			// and the clearance never goes below zero. With the numbers above and x1=110, nx1 =
			// clamp(10, -99.99, 25) = 10.
			double nx1 = MathUtilities.Clamp(x1 - d1, t0 - d1 + 0.01, t1 - d1);
			// The offset is converted to portion units: 10/100*2 = 0.2. ClearancePortion drops to
			// 0.3 and Portion rises to 2.2, so their sum stays constant.
			double dp = nx1 / (d1 - t0) * element.Portion;
			element.ClearancePortion -= dp;
			element.Portion += dp;
			}

		Vector2D GetClearance2ControlPoint(ChevronGroupPart element, ChevronGroupPart element2)
			{
			Rectangle2D arrowBounds2 = element2.ArrowBounds;
			return Chevrons.ToExternalCoords(Chevrons.ChevronDirection == Direction.Horizontal ? arrowBounds2.TopLeft : arrowBounds2.TopRight);
			}

		void SetClearance2ControlPoint(ChevronGroupPart element, ChevronGroupPart element2, Vector2D value)
			{
			Chevrons.OffsetRecalc();
			Rectangle2D rect = element.InnerBounds;
			Rectangle2D rect2 = element2.InnerBounds;
			Rectangle2D arrowBounds2 = element2.ArrowBounds;
			// t0 is the first part's end, t1 is the second part's start and d1 is the second
			// part's end.
			double t0 = rect.BottomRight[Chevrons.ChevronDirection];
			double t1 = rect2.TopLeft[Chevrons.ChevronDirection];
			double d1 = rect2.BottomRight[Chevrons.ChevronDirection];

			double x1 = (Chevrons.ToInternalCoords(value) - arrowBounds2.TopLeft + rect2.TopLeft)[Chevrons.ChevronDirection];
			// The second part's start may move back to the first part's end, which gives zero
			// clearance. It may move forward to 0.01 before its own end.
			double nx1 = MathUtilities.Clamp(x1 - t1, t0 - t1, d1 - t1 - 0.01);
			// Example: t0=100, t1=120, d1=220, Portion2=1 and a drag to 140 give nx1=20 and
			// dp=0.2. The clearance grows by 0.2 and Portion2 falls to 0.8.
			double dp = nx1 / (d1 - t1) * element2.Portion;
			((CompositeBlockPartBase)element2).RelativeOffset -= dp;
			element.ClearancePortion += dp;
			element2.Portion -= dp;
			// Recalculating again after the portions change refreshes the parts' bounds.
			Chevrons.OffsetRecalc();
			}
		}
	}
