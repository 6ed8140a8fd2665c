/*
 * Defines a serializable BPMN 2 event shape whose look is set by two enum properties: the circle
 * type chooses the outline that DrawCircle draws, and the image type chooses the symbol that
 * DrawImage draws. Both choices go through base-class helper methods such as DrawCircleLine and
 * DrawTimer. IsValidCombination holds the table of which circle and image types may be paired. The
 * static constructor runs every integer pair in its ranges through that table once, to fill the
 * read-only ValidPairs list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Belrelio.Drawing;
using Belrelio.Serialization;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Stored under the class name given in the attribute. The two enum properties are the only
    /// per-instance state this class adds.
    /// </summary>
    [StoredClass("Bpmn2.Event")]
    public class Bpmn2Event : BpmnEventBase
    {
        #region Properties
        /// <summary>
        /// Key under which the circle type is kept in the automated property store. StartTopLevel
        /// is the default; together with the image default None it forms a pair that
        /// IsValidCombination accepts.
        /// </summary>
        public static readonly AutomatedPropertyKey Bpmn2EventCircleTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2EventCircleType.StartTopLevel)]
        [UpdatesVisuals]
        public Bpmn2EventCircleType Bpmn2EventCircleType
        {
            get => (Bpmn2EventCircleType)GetValue(Bpmn2EventCircleTypePropertyKey);
            set => SetValue(Bpmn2EventCircleTypePropertyKey, value);
        }
        /// <summary>
        /// Key for the image type, which defaults to None.
        /// </summary>
        public static readonly AutomatedPropertyKey Bpmn2EventImageTypePropertyKey = new AutomatedPropertyKey();
        [AutomatedProperty(IsNotNull = true, DefaultValue = Bpmn2EventImageType.None)]
        [UpdatesVisuals]
        public Bpmn2EventImageType Bpmn2EventImageType
        {
            get => (Bpmn2EventImageType)GetValue(Bpmn2EventImageTypePropertyKey);
            set => SetValue(Bpmn2EventImageTypePropertyKey, value);
        }

        /// <summary>
        /// Every circle and image pair that IsValidCombination accepts, built once in the static
        /// constructor. The private setter is used only there, and the collection is read-only to
        /// callers.
        /// </summary>
        public static ReadOnlyCollection<Tuple<Bpmn2EventCircleType, Bpmn2EventImageType>> ValidPairs { get; private set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Runs once, before the type is first used. It needs no instance because
        /// IsValidCombination is static.
        /// </summary>
        static Bpmn2Event()
        {
            var allList = new List<Tuple<Bpmn2EventCircleType, Bpmn2EventImageType>>();
            // Image values 0 to 12 form the outer loop and circle values 0 to 7 the inner one.
            // ValidPairs is therefore grouped by image type in value order: every pair for image
            // value 0 comes before any pair for value 1.
            for (var imageIndex = 0; imageIndex < 13; ++imageIndex)
            {
                for (var circleIndex = 0; circleIndex < 8; ++circleIndex)
                {
                    var circleType = (Bpmn2EventCircleType)circleIndex;
                    var imageType = (Bpmn2EventImageType)imageIndex;
                    // Only pairs the table accepts are kept. An image integer with no case in the
                    // switch returns false and is left out.
                    if (IsValidCombination(circleType, imageType))
                    {
                        allList.Add(new Tuple<Bpmn2EventCircleType, Bpmn2EventImageType>(circleType, imageType));
                    }
                }
            }
            ValidPairs = new ReadOnlyCollection<Tuple<Bpmn2EventCircleType, Bpmn2EventImageType>>(allList);
        }

        /// <summary>
        /// New events start with their text placed below the center of the shape.
        /// </summary>
        public Bpmn2Event()
        {
            TextPlacement = TextPlacement.BelowCenter;
        }
        #endregion
        #region BpmnEventBase
        /// <summary>
        /// Only IntermediateThrowing and End report true. IntermediateCatching shares the
        /// double-line outline with IntermediateThrowing but reports false, so this flag is what
        /// tells catching and throwing apart.
        /// </summary>
        protected override bool IsInvert => Bpmn2EventCircleType == Bpmn2EventCircleType.IntermediateThrowing ||
                                            Bpmn2EventCircleType == Bpmn2EventCircleType.End;
        protected override void DrawCircle(IDrawingContext context)
        {
            // Several circle types share one outline. Top-level and interrupting sub-process
            // starts both get a single line, and the three intermediate types without dots get a
            // double line. A value with no case draws no circle.
            switch (Bpmn2EventCircleType)
            {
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
        protected override void DrawImage(IDrawingContext context, FillPattern imageFill)
        {
            // Each of the thirteen listed image types maps to its own helper, which receives the
            // fill passed in by the caller. A value with no case draws no symbol.
            switch (Bpmn2EventImageType)
            {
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
        #endregion
        #region Implementation
        /// <summary>
        /// Linear scan of the params array. Returns true when element equals any listed type, and
        /// false when the list is empty.
        /// </summary>
        private static bool Contains(Bpmn2EventCircleType element, params Bpmn2EventCircleType[] types)
        {
            return types.Any(type => element == type);
        }
        /// <summary>
        /// Decides whether a circle type may carry an image type by switching on the image and
        /// listing the allowed circle types. The local constants only shorten those lists.
        /// </summary>
        public static bool IsValidCombination(Bpmn2EventCircleType circleType, Bpmn2EventImageType imageType)
        {
            const Bpmn2EventCircleType startEventTopLevel = Bpmn2EventCircleType.StartTopLevel;
            const Bpmn2EventCircleType startSubProcessInterrupting = Bpmn2EventCircleType.StartEventSubProcessInterrupting;
            const Bpmn2EventCircleType startSubProcessNonInterrupting = Bpmn2EventCircleType.StartEventSubProcessNonInterrupting;
            const Bpmn2EventCircleType intermediateCatch = Bpmn2EventCircleType.IntermediateCatching;
            const Bpmn2EventCircleType intermediateBoundaryInterrupting = Bpmn2EventCircleType.IntermediateBoundaryInterrupting;
            const Bpmn2EventCircleType intermediateBoundaryNonInterrupting = Bpmn2EventCircleType.IntermediateBoundaryNonInterrupting;
            const Bpmn2EventCircleType intermediateThrow = Bpmn2EventCircleType.IntermediateThrowing;
            const Bpmn2EventCircleType endEvent = Bpmn2EventCircleType.End;
            // Examples: Link passes only with IntermediateCatching or IntermediateThrowing,
            // Terminate only with End, and None only with StartTopLevel, IntermediateThrowing or
            // End.
            switch (imageType)
            {
                case Bpmn2EventImageType.None:
                    return Contains(circleType, startEventTopLevel, intermediateThrow, endEvent);
                case Bpmn2EventImageType.Message:
                case Bpmn2EventImageType.Signal:
                case Bpmn2EventImageType.Multiple:
                    // These three image types are accepted with every circle type.
                    return true;
                case Bpmn2EventImageType.Timer:
                case Bpmn2EventImageType.Conditional:
                case Bpmn2EventImageType.ParallelMultiple:
                    // Only the start and catching circle types are allowed here;
                    // IntermediateThrowing and End are excluded.
                    return Contains(circleType, startEventTopLevel, startSubProcessInterrupting, startSubProcessNonInterrupting, intermediateCatch, intermediateBoundaryInterrupting, intermediateBoundaryNonInterrupting);
                case Bpmn2EventImageType.Escalation:
                    return Contains(circleType, startSubProcessInterrupting, startSubProcessNonInterrupting, intermediateBoundaryInterrupting, intermediateBoundaryNonInterrupting, intermediateThrow, endEvent);
                case Bpmn2EventImageType.Link:
                    return Contains(circleType, intermediateCatch, intermediateThrow);
                case Bpmn2EventImageType.Error:
                    return Contains(circleType, startSubProcessInterrupting, intermediateBoundaryInterrupting, endEvent);        
                case Bpmn2EventImageType.Cancel:
                    return Contains(circleType, intermediateBoundaryInterrupting, endEvent);
                case Bpmn2EventImageType.Compensation:
                    return Contains(circleType, startSubProcessInterrupting, intermediateBoundaryInterrupting, intermediateThrow, endEvent);
                case Bpmn2EventImageType.Terminate:
                    return Contains(circleType, endEvent);
            }
            // Reached only for an image value that has no case, which is rejected.
            return false;
        }
        /// <summary>
        /// The caption is the enum member name, for example "Timer". Enum.GetName returns null for
        /// a value that is not a defined member.
        /// </summary>
        public static string GetEventCaption(Bpmn2EventImageType imageType)
        {
            return Enum.GetName(typeof(Bpmn2EventImageType), imageType);
        }
        /// <summary>
        /// Same lookup as GetEventCaption, applied to circle types.
        /// </summary>
        public static string GetCircleCaption(Bpmn2EventCircleType circleType)
        {
            return Enum.GetName(typeof(Bpmn2EventCircleType), circleType);
        }
        #endregion
    }
}
