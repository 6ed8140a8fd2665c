using Belrelio.Drawing;
using Belrelio.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrelio.Diagrams.FlowCharts
{
    [StoredClass("Bpmn.Event")]
    public class BpmnEvent : BpmnEventBase
    {
        public static readonly AutomatedPropertyKey BpmnEventCircleTypePropertyKey = new AutomatedPropertyKey();
        public static readonly AutomatedPropertyKey BpmnEventImageTypePropertyKey = new AutomatedPropertyKey();

        public BpmnEvent()
        {
            TextPlacement = TextPlacement.Outside;
        }

        static BpmnEvent()
        {
            // Cross-products every circle type with every image type and keeps only pairs
            // IsValidCombination accepts. The bounds 11 and 4 assume the enums are numbered
            // densely from zero; adding a member without raising the bound silently drops its
            // pairs.
            List<Tuple<BpmnEventCircleType, BpmnEventImageType>> list = new List<Tuple<BpmnEventCircleType, BpmnEventImageType>>();
            for (int i = 0; i < 11; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    BpmnEventCircleType circleType = (BpmnEventCircleType)j;
                    BpmnEventImageType bpmnImageType = (BpmnEventImageType)i;
                    if (IsValidCombination(circleType, bpmnImageType))
                        list.Add(new Tuple<BpmnEventCircleType, BpmnEventImageType>(circleType, bpmnImageType));
                }
            }

            // Built once per type load, so ValidPairs never changes at run time and never holds a
            // pair IsValidCombination rejects.
            ValidPairs = new System.Collections.ObjectModel.ReadOnlyCollection<Tuple<BpmnEventCircleType, BpmnEventImageType>>(list);
        }

        [AutomatedProperty(IsNotNull = true, DefaultValue = BpmnEventCircleType.CatchingStart), UpdatesVisuals]
        public BpmnEventCircleType BpmnEventCircleType
        {
            get { return (BpmnEventCircleType)GetValue(BpmnEventCircleTypePropertyKey); }
            set { SetValue(BpmnEventCircleTypePropertyKey, value); }
        }

        [AutomatedProperty(IsNotNull = true, DefaultValue = BpmnEventImageType.Plain), UpdatesVisuals]
        public BpmnEventImageType BpmnEventImageType
        {
            get { return (BpmnEventImageType)GetValue(BpmnEventImageTypePropertyKey); }
            set { SetValue(BpmnEventImageTypePropertyKey, value); }
        }

        public static ReadOnlyCollection<Tuple<BpmnEventCircleType, BpmnEventImageType>> ValidPairs { get; private set; }

        /// <summary>
        /// Throwing events draw their image inverted; catching ones (start and intermediate) do
        /// not.
        /// </summary>
        protected override bool IsInvert
        {
            get { return BpmnEventCircleType == BpmnEventCircleType.ThrowingIntermediate || BpmnEventCircleType == BpmnEventCircleType.ThrowingEnd; }
        }

        /// <summary>
        /// Start uses a single line, both intermediates a double line, end a solid circle. An
        /// undefined value falls through and draws no circle.
        /// </summary>
        protected override void DrawCircle(IDrawingContext context)
        {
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

        /// <summary>
        /// An image type with no case here draws nothing, so a new enum member needs a branch as
        /// well as a rule in IsValidCombination.
        /// </summary>
        protected override void DrawImage(IDrawingContext context, FillPattern imageFill)
        {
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
        /// Encodes which images a circle may carry. For example, Terminate is only valid on
        /// ThrowingEnd, and Error or Cancel only on CatchingIntermediate or ThrowingEnd. Unknown
        /// image values return false.
        /// </summary>
        public static bool IsValidCombination(BpmnEventCircleType circleType, BpmnEventImageType imageType)
        {
            switch (imageType)
            {
                case BpmnEventImageType.Plain:
                    return circleType != BpmnEventCircleType.CatchingIntermediate;
                case BpmnEventImageType.Message:
                case BpmnEventImageType.Signal:
                case BpmnEventImageType.Multiple:
                    return true;
                case BpmnEventImageType.Timer:
                case BpmnEventImageType.Conditional:
                    return circleType != BpmnEventCircleType.ThrowingIntermediate && circleType != BpmnEventCircleType.ThrowingEnd;
                case BpmnEventImageType.Error:
                case BpmnEventImageType.Cancel:
                    return circleType == BpmnEventCircleType.CatchingIntermediate || circleType == BpmnEventCircleType.ThrowingEnd;
                case BpmnEventImageType.Compensation:
                    return circleType != BpmnEventCircleType.CatchingStart;
                case BpmnEventImageType.Link:
                    return circleType != BpmnEventCircleType.CatchingStart && circleType != BpmnEventCircleType.ThrowingEnd;
                case BpmnEventImageType.Terminate:
                    return circleType == BpmnEventCircleType.ThrowingEnd;
            }

            return false;
        }
        /// <summary>
        /// Returns the enum member name, or null when the value is not a defined member.
        /// </summary>
        public static string GetEventCaption(BpmnEventImageType imageType)
        {
            return System.Enum.GetName(typeof(BpmnEventImageType), imageType);
        }
        public static string GetCircleCaption(BpmnEventCircleType circleType)
        {
            return System.Enum.GetName(typeof(BpmnEventCircleType), circleType);
        }
    }
}
