using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belrelio.Drawing;

using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
	/// <summary>
	///     Bpmn 2.x event shape.
	/// </summary>
	[StoredClass("Bpmn2.Event")]
	public partial class Bpmn2Event: BpmnEventBase
	{
#region Static members

		/// <summary> Key for the <see cref="Bpmn2EventCircleType"/>. </summary>
		public static readonly AutomatedPropertyKey Bpmn2EventCircleTypePropertyKey = new AutomatedPropertyKey();

		/// <summary> Key for the <see cref="Bpmn2EventImageType"/>. </summary>
		public static readonly AutomatedPropertyKey Bpmn2EventImageTypePropertyKey = new AutomatedPropertyKey();


		/// <summary>
		/// Builds ValidPairs once by testing every circle/image pair; the bounds 13 and 8 must
		/// match the member counts of Bpmn2EventImageType and Bpmn2EventCircleType, or new members
		/// are silently left out.
		/// </summary>
		static Bpmn2Event()
		{
			var pairs = new List<Tuple<Bpmn2EventCircleType, Bpmn2EventImageType>>();

			// The image type is the outer loop, so ValidPairs is ordered by image first and circle
			// second.
			for (int i = 0; i < 13; i++) {
				for (int j = 0; j < 8; j++) {
					var circleType = (Bpmn2EventCircleType) j;
					var imageType = (Bpmn2EventImageType) i;
					if (IsValidCombination(circleType, imageType)) {
						pairs.Add(new Tuple<Bpmn2EventCircleType, Bpmn2EventImageType>(circleType, imageType));
					}
				}
			}

			ValidPairs = new ReadOnlyCollection<Tuple<Bpmn2EventCircleType, Bpmn2EventImageType>>(pairs);
		}

		/// <summary>
		/// Returns true only when element equals one of types; an empty list gives false.
		/// </summary>
		static bool Contains(Bpmn2EventCircleType element, params Bpmn2EventCircleType[] types)
		{
			return types.Any(type => element == type);
		}

		/// <summary>
		///     Gets whether the combination of <see cref="Bpmn2EventCircleType"/> <paramref name="circleType"/> and
		///     <see cref="Bpmn2EventImageType"/> <paramref name="imageType"/> is valid.
		/// </summary>
		/// <param name="circleType"> <see cref="Bpmn2EventCircleType"/> </param>
		/// <param name="imageType"> <see cref="Bpmn2EventImageType"/> </param>
		/// <returns>
		///     Whether the combination of <see cref="Bpmn2EventCircleType"/> <paramref name="circleType"/> and
		///     <see cref="Bpmn2EventImageType"/> <paramref name="imageType"/> is valid.
		/// </returns>
		public static bool IsValidCombination(Bpmn2EventCircleType circleType, Bpmn2EventImageType imageType)
		{
			// Each case lists the circle types allowed for that image; an image value outside the
			// cases is never valid.
			switch (imageType) {
				case Bpmn2EventImageType.None:
					return Contains(circleType, Bpmn2EventCircleType.StartTopLevel,
						Bpmn2EventCircleType.IntermediateThrowing, Bpmn2EventCircleType.End);

				// Message, Multiple and Signal are accepted with every circle type.
				case Bpmn2EventImageType.Message:
				case Bpmn2EventImageType.Multiple:
				case Bpmn2EventImageType.Signal:
					return true;

				case Bpmn2EventImageType.Timer:
				case Bpmn2EventImageType.Conditional:
				case Bpmn2EventImageType.ParallelMultiple:
					return Contains(circleType, Bpmn2EventCircleType.StartTopLevel,
						Bpmn2EventCircleType.StartEventSubProcessInterrupting,
						Bpmn2EventCircleType.StartEventSubProcessNonInterrupting,
						Bpmn2EventCircleType.IntermediateCatching,
						Bpmn2EventCircleType.IntermediateBoundaryInterrupting,
						Bpmn2EventCircleType.IntermediateBoundaryNonInterrupting);

				case Bpmn2EventImageType.Escalation:
					return Contains(circleType, Bpmn2EventCircleType.StartEventSubProcessInterrupting,
						Bpmn2EventCircleType.StartEventSubProcessNonInterrupting,
						Bpmn2EventCircleType.IntermediateBoundaryInterrupting,
						Bpmn2EventCircleType.IntermediateBoundaryNonInterrupting,
						Bpmn2EventCircleType.IntermediateThrowing, Bpmn2EventCircleType.End);

				case Bpmn2EventImageType.Link:
					return Contains(circleType, Bpmn2EventCircleType.IntermediateCatching,
						Bpmn2EventCircleType.IntermediateThrowing);

				case Bpmn2EventImageType.Error:
					return Contains(circleType, Bpmn2EventCircleType.StartEventSubProcessInterrupting,
						Bpmn2EventCircleType.IntermediateBoundaryInterrupting, Bpmn2EventCircleType.End);

				case Bpmn2EventImageType.Cancel:
					return Contains(circleType, Bpmn2EventCircleType.IntermediateBoundaryInterrupting,
						Bpmn2EventCircleType.End);

				case Bpmn2EventImageType.Compensation:
					return Contains(circleType, Bpmn2EventCircleType.StartEventSubProcessInterrupting,
						Bpmn2EventCircleType.IntermediateBoundaryInterrupting,
						Bpmn2EventCircleType.IntermediateThrowing, Bpmn2EventCircleType.End);

				case Bpmn2EventImageType.Terminate:
					return Contains(circleType, Bpmn2EventCircleType.End);

				default:
					return false;
			}
		}
		
		/// <summary>
		///     Gets the caption for the <see cref="Bpmn2EventImageType"/>.
		/// </summary>
		/// <param name="imageType"> <see cref="Bpmn2EventImageType"/> </param>
		/// <returns> The caption for the <see cref="Bpmn2EventImageType"/>. </returns>
		public static string GetEventCaption(Bpmn2EventImageType imageType)
		{
			// Returns null for a value that is not a defined member of the enum.
			return Enum.GetName(typeof (Bpmn2EventImageType), imageType);
		}

		/// <summary>
		///     Gets the caption for the <see cref="Bpmn2EventCircleType"/>.
		/// </summary>
		/// <param name="circleType"><see cref="Bpmn2EventCircleType"/></param>
		/// <returns>  The caption for the <see cref="Bpmn2EventCircleType"/>. </returns>
		public static string GetCircleCaption(Bpmn2EventCircleType circleType)
		{
			// Returns null for a value that is not a defined member of the enum.
			return Enum.GetName(typeof (Bpmn2EventCircleType), circleType);
		}

#endregion

		/// <summary>
		///     Constructor.
		/// </summary>
		public Bpmn2Event()
		{
			TextPlacement = TextPlacement.CenterCenter;
		}

		/// <summary> <see cref="Bpmn2EventCircleType"/> </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2EventCircleType.StartTopLevel)]
		[UpdatesVisuals]
		public Bpmn2EventCircleType Bpmn2EventCircleType
		{
			get { return (Bpmn2EventCircleType) GetValue(Bpmn2EventCircleTypePropertyKey); }
			set { SetValue(Bpmn2EventCircleTypePropertyKey, value); }
		}

		/// <summary> <see cref="Bpmn2EventImageType"/> </summary>
		[AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2EventImageType.None)]
		[UpdatesVisuals]
		public Bpmn2EventImageType Bpmn2EventImageType
		{
			get { return (Bpmn2EventImageType) GetValue(Bpmn2EventImageTypePropertyKey); }
			set { SetValue(Bpmn2EventImageTypePropertyKey, value); }
		}


		/// <summary>
		///     Gets the list of valid pairs of <see cref="Bpmn2EventCircleType"/> and  <see cref="Bpmn2EventImageType"/>.
		/// </summary>
		public static ReadOnlyCollection<Tuple<Bpmn2EventCircleType, Bpmn2EventImageType>> ValidPairs { get; private set; }

		/// <summary>
		///     Gets whether the <see cref="EventShapeBase.ImageFill"/> is inverted.
		/// </summary>
		protected override bool IsInvert
		{
			get
			{
				// Throwing and end circles draw their symbol with inverted fill.
				return Bpmn2EventCircleType == Bpmn2EventCircleType.IntermediateThrowing ||
				       Bpmn2EventCircleType == Bpmn2EventCircleType.End;
			}
		}

		/// <summary>
		///     Draws the ellipse of the event.
		/// </summary>
		/// <param name="context"> <see cref="IDrawingContext"/> </param>
		protected override void DrawCircle(IDrawingContext context)
		{
			// A circle value outside these cases draws no circle.
			switch (Bpmn2EventCircleType) {
				case Bpmn2EventCircleType.StartTopLevel:
				case Bpmn2EventCircleType.StartEventSubProcessInterrupting:
					DrawCircleLine(context);
					break;

				case Bpmn2EventCircleType.StartEventSubProcessNonInterrupting:
					DrawCircleDot(context);
					break;

				case Bpmn2EventCircleType.IntermediateCatching:
				case Bpmn2EventCircleType.IntermediateBoundaryInterrupting:
				case Bpmn2EventCircleType.IntermediateThrowing:
					DrawCircleDoubleLine(context);
					break;

				case Bpmn2EventCircleType.IntermediateBoundaryNonInterrupting:
					DrawCircleDoubleDot(context);
					break;

				case Bpmn2EventCircleType.End:
					DrawCircleSolid(context);
					break;
			}
		}

		/// <summary>
		///     Draws the current image of the event, if it has.
		/// </summary>
		/// <param name="context"> <see cref="IDrawingContext"/> </param>
		/// <param name="imageFill"> Defines the <see cref="FillPattern"/> for missing parts. </param>
		protected override void DrawImage(IDrawingContext context, FillPattern imageFill)
		{
			// An image value outside these cases draws no symbol.
			switch (Bpmn2EventImageType) {
				case Bpmn2EventImageType.None:
					DrawPlain(context, imageFill);
					break;

				case Bpmn2EventImageType.Message:
					DrawMessage(context, imageFill);
					break;

				case Bpmn2EventImageType.Timer:
					DrawTimer(context, imageFill);
					break;

				case Bpmn2EventImageType.Escalation:
					DrawEscalation(context, imageFill);
					break;

				case Bpmn2EventImageType.Conditional:
					DrawConditional(context, imageFill);
					break;

				case Bpmn2EventImageType.Link:
					DrawLink(context, imageFill);
					break;

				case Bpmn2EventImageType.Error:
					DrawError(context, imageFill);
					break;

				case Bpmn2EventImageType.Cancel:
					DrawCancel(context, imageFill);
					break;

				case Bpmn2EventImageType.Compensation:
					DrawCompensation(context, imageFill);
					break;

				case Bpmn2EventImageType.Signal:
					DrawSignal(context, imageFill);
					break;

				case Bpmn2EventImageType.Multiple:
					DrawMultiple(context, imageFill);
					break;

				case Bpmn2EventImageType.ParallelMultiple:
					DrawParallelMultiple(context, imageFill);
					break;

				case Bpmn2EventImageType.Terminate:
					DrawTerminate(context, imageFill);
					break;
			}
		}
	}
}
