using System.ComponentModel;
using System.Collections.Generic;
using Belrelio.Serialization;
using Belrelio.Drawing;
using System.Linq;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     A group of the chevrons.
	/// </summary>
	[StoredClass("Chevrons.ChevronGroup")]
	public class ChevronGroup: CompositeBlock, ISupportCornerRounding
	{
		/// <summary> Key for the <see cref="ChevronDirection"/>. </summary>
		public static readonly AutomatedPropertyKey ChevronDirectionPropertyKey = new AutomatedPropertyKey(Belrelio.Direction.Up);

		/// <summary> Key for the <see cref="ChevronGroupKind"/>. </summary>
		public static readonly AutomatedPropertyKey ChevronGroupKindPropertyKey = new AutomatedPropertyKey(null);

		/// <summary> <see cref="AutomatedPropertyKey"/> for the <see cref="ArrowDisplacement"/>. </summary>
		public static readonly AutomatedPropertyKey ArrowDisplacementPropertyKey = new AutomatedPropertyKey();

		/// <summary> <see cref="AutomatedPropertyKey"/> for the <see cref="CornerRadius"/>. </summary>
		public static readonly AutomatedPropertyKey CornerRadiusPropertyKey = new AutomatedPropertyKey();


		/// <summary>
		///     Gets direction of the chevron.
		/// </summary>
		[UpdatesLayout]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true)]
		public Direction ChevronDirection
		{
			get { return (Direction) GetValue(ChevronDirectionPropertyKey); }
			set { SetValue(ChevronDirectionPropertyKey, value); }
		}

		/// <summary>
		///     Gets the perpendicular direction to the <see cref="ChevronDirection"/>.
		/// </summary>
		public Direction ChevronDirectionPer { get { return Vector2D.PerpendicularDirection(ChevronDirection); } }
		
		/// <summary>
		///     Gets the <see cref="ChevronGroupKind"/>.
		/// </summary>
		[UpdatesLayout]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = false)]
		public ChevronGroupKind ChevronGroupKind
		{
			get { return (ChevronGroupKind) GetValue(ChevronGroupKindPropertyKey); }
			set { SetValue(ChevronGroupKindPropertyKey, value); }
		}

		/// <summary>
		///     Gets the relative displacement of the arrow.
		/// </summary>
		[UpdatesLayout]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true, DefaultValue = 0.2)]
		public double ArrowDisplacement
		{
			get { return (double) GetValue(ArrowDisplacementPropertyKey); }
			set { SetValue(ArrowDisplacementPropertyKey, value); }
		}

		/// <summary>
		///     Gets or sets the relative <see cref="ArrowDisplacement"/> within the [0, 0.49].
		/// </summary>
		public double RelativeArrowDisplacement
		{
			// The getter clamps too, so a stored value outside [0, 0.49] still reads back inside
			// the range.
			get { return Belrelio.MathUtilities.Clamp(ArrowDisplacement, 0.0, 0.49); }
			set { ArrowDisplacement = Belrelio.MathUtilities.Clamp(value, 0.0, 0.49); }
		}

		/// <summary>
		///     Gets the rounding radius.
		/// </summary>
		[IsNotNegative]
		[UpdatesVisuals]
		[AutomatedProperty(IsNotNull = true, DefaultValue = 0.0)]
		[Styled(typeof (ISupportCornerRounding))]
		public double CornerRadius
		{
			get { return (double) GetValue(CornerRadiusPropertyKey); }
			set { SetValue(CornerRadiusPropertyKey, value); }
		}

		/// <summary>
		///     Gets the <see cref="CornerRadius"/> within the [0, Size.X / 2].
		/// </summary>
		public double AbsoluteCornerRadius
		{
			// The upper bound follows the current width; for example, Size.X = 60 caps the radius
			// at 30.
			get { return Belrelio.MathUtilities.Clamp(CornerRadius, 0.0, Size.X / 2.0); }
			set { CornerRadius = Belrelio.MathUtilities.Clamp(value, 0.0, Size.X / 2.0); }
		}

		/// <summary>
		///     Gets whether the current object must display resize adorner when it is selected.
		/// </summary>
		public override bool ShowResizeAdorner { get { return false; } }
		

		/// <summary>
		///     Recalculates offsets of <see cref="ChevronGroupPart"/>s.
		/// </summary>
		public void OffsetRecalc()
		{
			// Every element is cast to ScalableCompositeBlockPart; an element of another type
			// becomes null and fails on Portion below.
			var parts = new List<ScalableCompositeBlockPart>();
			foreach (CompositeBlockPartBase part in Elements) {
				parts.Add(part as ScalableCompositeBlockPart);
			}

			var sumPortions = 0d;

			// The total is every portion plus the clearance of every ChevronGroupPart except the
			// last; for example, three parts of portion 1 and clearance 0.1 give 3.2.
			for (int i = 0; i < parts.Count; i++) {
				sumPortions += parts[i].Portion;
				var part = parts[i] as ChevronGroupPart;
				if (part != null && i != Elements.Count - 1) {
					sumPortions += part.ClearancePortion;
				}
			}

			var currentOffset = 0.0;
			// Each offset is the running sum of the earlier portions and clearances; with the
			// values above the offsets are 0, 1.1 and 2.2.
			for (int i = 0; i < parts.Count; i++) {
				parts[i].RelativeOffset = currentOffset;
				currentOffset += parts[i].Portion;
				var part = Elements[i] as ChevronGroupPart;
				if (part != null) {
					currentOffset += part.ClearancePortion;
				}
			}
			// The layout is purely relative, so the absolute sum and offsets are reset to zero.
			SumRelative = sumPortions;
			SumAbsolute = 0;

			foreach (var part in parts) {
				part.AbsoluteOffset = 0;
			}
		}

		/// <summary>
		///     Lays the group out and recalculates the offsets of its parts.
		/// </summary>
		protected override void OnLayout()
		{
			// Offsets are recomputed after the base layout and before the parts are invalidated,
			// so they redraw at their new positions.
			base.OnLayout();
			ApplyChevronType();
			OffsetRecalc();
			InvalidateParts();
			Invalidate(InvalidateMode.OnlyVisuals);
		}

		void ApplyChevronType()
		{
			// With no parts or no kind, the sides of the existing parts are left as they are.
			if (Elements.Count == 0 || ChevronGroupKind == null) {
				return;
			}

			var parts = new List<ChevronGroupPart>();
			foreach (CompositeBlockPartBase part in Elements) {
				var add = part as ChevronGroupPart;
				if (add != null) {
					parts.Add(add);
				}
			}
			
			foreach (var part in parts) {
				part.LeftSideKind = part.RightSideKind = ChevronGroupKind.DefaultSideKind;
				// Complex arrows keep the complex side on one end only and use the plain arrow on
				// the other.
				if (ChevronGroupKind.DefaultSideKind == ChevronSideKind.ComplexLeftArrow) {
					part.RightSideKind = ChevronSideKind.LeftArrow;
				}
				if (ChevronGroupKind.DefaultSideKind == ChevronSideKind.ComplexRightArrow) {
					part.LeftSideKind = ChevronSideKind.RightArrow;
				}
			}

			// Alternation inverts the right side of even-indexed parts and the left side of
			// odd-indexed parts, so neighbouring sides mirror each other.
			if (ChevronGroupKind.IsAlternation) {
				for (int i = 0; i < parts.Count; i++) {
					if (i % 2 == 0) {
						parts[i].RightSideKind = Chevron.KindInvert(parts[i].RightSideKind);
					}
					else {
						parts[i].LeftSideKind = Chevron.KindInvert(parts[i].LeftSideKind);
					}
				}
			}

			// Sheared groups get round outer ends; this runs last, so it overrides alternation on
			// the first and last parts.
			if (ChevronGroupKind.WithShear) {
				parts.First().LeftSideKind = ChevronSideKind.Round;
				parts.Last().RightSideKind = ChevronSideKind.Round;
			}
		}

		/// <summary>
		///     When overridden in derived class, gets the collection of elements changed.
		/// </summary>
		protected override void OnElementsCollectionChanged()
		{
			// Side kinds are set before the base handler runs, so it already sees the updated
			// parts.
			ApplyChevronType();
			base.OnElementsCollectionChanged();
		}

		/// <summary>
		///     Creates a chevron group of specified <paramref name="count"/>, with supplied <paramref name="chevronDirection"/>,
		///     <paramref name="size"/> and <paramref name="chevronGroupKind"/>.
		/// </summary>
		/// <param name="count"> The number of the created parts. </param>
		/// <param name="chevronDirection"> The direction of all created parts. </param>
		/// <param name="size"> The size of the chevron group. </param>
		/// <param name="chevronGroupKind"> The kind of the chevron group. </param>
		/// <returns> A <see cref="ChevronGroup"/> of specified <paramref name="count"/>, with supplied <paramref name="chevronDirection"/>,
		///     <paramref name="size"/> and <paramref name="chevronGroupKind"/></returns>
		public static ChevronGroup BuildChevron(int count, Direction chevronDirection, Vector2D size, ChevronGroupKind chevronGroupKind)
		{
			var result = new ChevronGroup { ChevronDirection = chevronDirection, Size = size, ChevronGroupKind = chevronGroupKind };
			// Parts are numbered from 1 in their style names; a count of zero or less gives an
			// empty group.
			for (int i = 1; i <= count; i++) {
				var newPart = new ChevronGroupPart { StyleName = "Node " + i, Portion = 1 };
				result.Elements.Add(newPart);
			}
			// Called directly so the offsets are set before the group is returned.
			result.OnLayout();
			return result;
		}

		/// <summary>
		///     Creates a new <see cref="ChevronGroupPart"/>.
		/// </summary>
		/// <returns> A new <see cref="ChevronGroupPart"/>. </returns>
		public ChevronGroupPart CreateNewPart()
		{
			// The averages are divided by all elements, so elements that are not chevron parts
			// lower them.
			var count = Elements.Count;
			if (count == 0) {
				return new ChevronGroupPart { Portion = 1.0 };
			}
			var portions = 0.0;
			var clearances = 0.0;
			foreach (CompositeBlockPartBase part in Elements) {
				var chevronPart = part as ChevronGroupPart;
				if (chevronPart != null) {
					portions += chevronPart.Portion;
					clearances += chevronPart.ClearancePortion;
				}
			}
			return new ChevronGroupPart {
				Portion = portions / count,
				ClearancePortion = clearances / count
			};
		}
	}
}
