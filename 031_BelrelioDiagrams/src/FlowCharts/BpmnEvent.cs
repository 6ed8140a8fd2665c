/*
 * Draws a BPMN event as a circle with an image inside. The circle style and the image are two
 * stored enum properties, and each one is dispatched to a drawing helper of the base class. A
 * static constructor builds the read-only list of circle and image pairs that IsValidCombination
 * accepts, so the list is derived from that method's rules. Static helpers turn either enum into
 * its member name for captions.
 */
using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.ObjectModel;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// BPMN event.
    /// </summary>
    [StoredClass("Bpmn.Event")]
    public class BpmnEvent : BpmnEventBase
    {
        /// <summary>
        /// Автоматически реализуемое свойство, определяющее тип линии внутри круга.
        /// </summary>
        /// <remarks>
        /// This field supports automatic property.
        /// </remarks>
        public static readonly AutomatedPropertyKey BpmnEventCircleTypePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Автоматически реализуемое свойство, определяющее тип изображения в круге.
        /// </summary>
        /// <remarks>
        /// This field supports automatic property.
        /// </remarks>
        public static readonly AutomatedPropertyKey BpmnEventImageTypePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Runs once, before the type is first used, so ValidPairs is filled before any code can
        /// read it.
        /// </summary>
        static BpmnEvent()
        {
            var list = new System.Collections.Generic.List<Tuple<BpmnEventCircleType, BpmnEventImageType>>();
            // Image values 0 to 10 are the outer loop and circle values 0 to 3 the inner one. For
            // each image value, its accepted circles therefore appear in ascending circle order
            // before the next image value starts.
            for (int iImage = 0; iImage < 11; iImage++)
            {
                for (int iCircle = 0; iCircle < 4; iCircle++)
                {
                    // Integers are cast straight to the enums, and IsValidCombination decides
                    // which pairs are kept. An image integer that matches no case in that method
                    // falls through to its final false and is dropped.
                    var circleType = (BpmnEventCircleType)iCircle;
                    var imageType = (BpmnEventImageType)iImage;
                    if (IsValidCombination(circleType, imageType))
                    {
                        list.Add(new Tuple<BpmnEventCircleType, BpmnEventImageType>(circleType, imageType));
                    }
                }
            }
            // Wrapping the list stops callers from adding or removing pairs, and the private
            // setter stops other classes from replacing it.
            ValidPairs = new ReadOnlyCollection<Tuple<BpmnEventCircleType, BpmnEventImageType>>(list);
        }
        /// <summary>
        /// Gets valid combinations of BPMN event types.
        /// </summary>
        public static ReadOnlyCollection<Tuple<BpmnEventCircleType, BpmnEventImageType>> ValidPairs {  get; private set; }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public BpmnEvent()
        {
            // Each new event starts with its text placed at the center.
            TextPlacement = TextPlacement.Center;
        }
        /// <summary>
        /// Gets or sets the type of the border circle.
        /// </summary>
        [AutomatedProperty(DefaultValue=BpmnEventCircleType.CatchingStart, IsNotNull=true)]
        [UpdatesVisuals]
        public BpmnEventCircleType BpmnEventCircleType
        {
            get
            {
                return (BpmnEventCircleType)GetValue(BpmnEventCircleTypePropertyKey);
            }
            set
            {
                SetValue(BpmnEventCircleTypePropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets image inside circle for Bpmn event.
        /// </summary>
        [AutomatedProperty(DefaultValue = BpmnEventImageType.Plain, IsNotNull = true)]
        [UpdatesVisuals]
        public BpmnEventImageType BpmnEventImageType
        {
            get
            {
                return (BpmnEventImageType)GetValue(BpmnEventImageTypePropertyKey);
            }
            set
            {
                SetValue(BpmnEventImageTypePropertyKey, value);
            }
        }


        /// <inheritdoc/>
        protected override bool IsInvert => BpmnEventCircleType == BpmnEventCircleType.ThrowingIntermediate || BpmnEventCircleType == BpmnEventCircleType.ThrowingEnd;

        /// <inheritdoc/>
        protected override void DrawCircle(IDrawingContext context)
        {
            // CatchingStart gets a single line, both intermediate types share the double line, and
            // ThrowingEnd gets a solid circle. Any other value draws no circle.
            switch (BpmnEventCircleType)
            {
                case BpmnEventCircleType.CatchingStart:
                    DrawCircleLine(context);
                    break;
                case BpmnEventCircleType.CatchingIntermediate:
                case BpmnEventCircleType.ThrowingIntermediate:
                    DrawCircleDoubleLine(context);
                    break;
                case BpmnEventCircleType.ThrowingEnd:
                    DrawCircleSolid(context);
                    break;
            }
        }

        /// <inheritdoc/>
        protected override void DrawImage(IDrawingContext context, FillPattern imageFill)
        {
            // Each image type maps to one base helper, and all helpers receive the same imageFill
            // passed in by the caller. A value with no case draws no image.
            switch (BpmnEventImageType)
            {
                case BpmnEventImageType.Plain:
                    DrawPlain(context, imageFill);
                    break;
                case BpmnEventImageType.Message:
                    DrawMessage(context, imageFill);
                    break;
                case BpmnEventImageType.Error:
                    DrawError(context, imageFill);
                    break;
                case BpmnEventImageType.Conditional:
                    DrawConditional(context, imageFill);
                    break;
                case BpmnEventImageType.Signal:
                    DrawSignal(context, imageFill);
                    break;
                case BpmnEventImageType.Multiple:
                    DrawMultiple(context, imageFill);
                    break;
                case BpmnEventImageType.Timer:
                    DrawTimer(context, imageFill);
                    break;
                case BpmnEventImageType.Cancel:
                    DrawCancel(context, imageFill);
                    break;
                case BpmnEventImageType.Compensation:
                    DrawCompensation(context, imageFill);
                    break;
                case BpmnEventImageType.Link:
                    DrawLink(context, imageFill);
                    break;
                case BpmnEventImageType.Terminate:
                    DrawTerminate(context, imageFill);
                    break;
            }
        }

        /// <summary>
        /// Returns true if the specified combination is valid.
        /// </summary>
        public static bool IsValidCombination(BpmnEventCircleType circleType, BpmnEventImageType imageType)
        {
            // The rules are keyed on the image type first, and each case then tests the circle.
            switch (imageType)
            {
                // Plain is rejected only for CatchingIntermediate, so it is accepted with
                // CatchingStart, ThrowingIntermediate and ThrowingEnd.
                case BpmnEventImageType.Plain:
                    return circleType != BpmnEventCircleType.CatchingIntermediate;
                case BpmnEventImageType.Message:
                case BpmnEventImageType.Signal:
                case BpmnEventImageType.Multiple:
                    return true;
                // Timer and Conditional reject both throwing circles, which leaves CatchingStart
                // and CatchingIntermediate.
                case BpmnEventImageType.Timer:
                case BpmnEventImageType.Conditional:
                    return circleType != BpmnEventCircleType.ThrowingIntermediate && circleType != BpmnEventCircleType.ThrowingEnd;
                // Error and Cancel accept exactly two circles. For example, Error with
                // CatchingStart returns false, while Error with ThrowingEnd returns true.
                case BpmnEventImageType.Error:
                case BpmnEventImageType.Cancel:
                    return circleType == BpmnEventCircleType.CatchingIntermediate || circleType == BpmnEventCircleType.ThrowingEnd;
                // Compensation is rejected only for CatchingStart.
                case BpmnEventImageType.Compensation:
                    return circleType != BpmnEventCircleType.CatchingStart;
                // Link excludes the start and end circles, so only the two intermediate circles
                // remain.
                case BpmnEventImageType.Link:
                    return circleType != BpmnEventCircleType.CatchingStart && circleType != BpmnEventCircleType.ThrowingEnd;
                // Terminate is valid only on a ThrowingEnd circle.
                case BpmnEventImageType.Terminate:
                    return circleType == BpmnEventCircleType.ThrowingEnd;
            }
            // Reached only for image values with no case above, so such images are never valid
            // with any circle.
            return false;
        }
        /// <summary>
        /// Return caption for the specified event image type.
        /// </summary>
        public static string GetEventCaption(BpmnEventImageType imageType)
        {
            // Enum.GetName returns the member name, or null when the value has no named member.
            return Enum.GetName(typeof(BpmnEventImageType), imageType);
        }
        /// <summary>
        /// Return caption for the specified event circle type.
        /// </summary>
        public static string GetCircleCaption(BpmnEventCircleType circleType)
        {
            // Same lookup as GetEventCaption, applied to the circle enum.
            return Enum.GetName(typeof(BpmnEventCircleType), circleType);
        }
    }
}
