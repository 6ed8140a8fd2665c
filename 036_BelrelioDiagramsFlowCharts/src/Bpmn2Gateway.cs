using System;

using Belrelio;
using Belrelio.Serialization;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Annotations;

namespace Belrelio.Diagrams.FlowCharts
{
    /// <summary>
    /// Represents a BPMN gateway with properties defined via automated properties.
    /// </summary>
    [StoredClass("Bpmn2.Gateway")]
    public class Bpmn2Gateway : BpmnGatewayBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bpmn2Gateway"/> class.
        /// </summary>
        public Bpmn2Gateway()
        {
            // Centered text is set here so each new gateway starts with its caption in the middle
            // of the shape.
            TextPlacement = TextPlacement.Center;
        }

        /// <summary>
        /// Automated property definition for <see cref="Bpmn2GatewayType"/>.
        /// </summary>
        public static readonly AutomatedPropertyKey Bpmn2GatewayTypePropertyKey = new AutomatedPropertyKey();

        /// <summary>
        /// Kind of gateway displayed by this object.
        /// </summary>
        [AutomatedProperty(DefaultValue = Bpmn2GatewayType.DataBasedExclusive, IsNotNull = true), UpdatesVisuals]
        public Bpmn2GatewayType Bpmn2GatewayType
        {
            get => (Bpmn2GatewayType)GetValue(Bpmn2GatewayTypePropertyKey);
            set => SetValue(Bpmn2GatewayTypePropertyKey, value);
        }

        /// <summary>
        /// Draws the image inside the outlining rectangle.
        /// </summary>
        /// <param name="context">The <see cref="IDrawingContext"/> to be used for drawing.</param>
        /// <remarks>
        /// Image should be drawn inside the rectangle defined as corner (0, 0), width = <see cref="Base.Size"/>.X
        /// and Height = <see cref="Base.Size"/>.Y
        /// </remarks>
        protected override void DrawImage(IDrawingContext context)
        {
            // A value outside the listed cases draws nothing beyond what the base draws.
            switch (Bpmn2GatewayType)
            {
                case Bpmn2GatewayType.DataBasedExclusive:
                    DrawDataBasedExclusive(context);
                    break;
                case Bpmn2GatewayType.DataBasedExclusive2:
                    // The literal 30 is passed unchanged to the shared base helper, the same value
                    // as in BpmnGateway.
                    DrawDataBasedExclusive2(context, 30);
                    break;
                case Bpmn2GatewayType.EventBased:
                    // EventBased reuses the BPMN 1 event-based exclusive drawing; the two
                    // event-based variants below have their own routines.
                    DrawEventBasedExclusive(context);
                    break;
                case Bpmn2GatewayType.Parallel:
                    DrawParallel(context);
                    break;
                case Bpmn2GatewayType.Inclusive:
                    DrawInclusive(context);
                    break;
                case Bpmn2GatewayType.Complex:
                    DrawComplex(context);
                    break;
                case Bpmn2GatewayType.ExclusiveEventBased:
                    DrawExclusiveEventBased2(context);
                    break;
                case Bpmn2GatewayType.ParallelEventBased:
                    DrawParallelEventBased2(context);
                    break;
            }
        }

        /// <summary>
        /// Gets the user-friendly name for specified gateway type.
        /// </summary>
        /// <param name="gatewayType">The gateway type.</param>
        /// <returns>Caption for the gateway type.</returns>
        public static string GetTypeCaption(Bpmn2GatewayType gatewayType)
        {
            // Returns the enum member name itself, so renaming a member changes the caption users
            // see; an undefined value yields null.
            return Enum.GetName(typeof(Bpmn2GatewayType), gatewayType);
        }
    }
}
